/*
 * Sets up a map-viewer feature for editing a polygon asset's outline and its polygon reference.
 * InitializeEditPolygonFeature creates one EditShapePolygonLocationState per module and viewer,
 * and wires a right double-click that starts or stops editing. While editing, a scratch layer
 * shows copies of the asset, nearby road segments, intersections and the referenced position.
 * Dragging a vertex with the left button reshapes the polygon, and hovering over a road segment
 * proposes a new reference that a right click copies into a working clone. A comparison form shows
 * the original next to the clone; OK passes the new polygon and reference to the caller's
 * callback. Closing the form, a selection or mode change, or disposal ends the edit, detaching
 * every handler and discarding the scratch layer.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Tatuk;
using Convert = System.Convert;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class EditShapePolygonLocationExtension
    {
        /// <summary>
        /// Edit states kept per viewer, then per module manager. InitializeEditPolygonFeature looks
        /// a module up here to reject a second registration on the same viewer, and the disposal
        /// handler removes the module's entry from the inner map.
        /// </summary>
        private static readonly Dictionary<LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd, Dictionary<EntityMirrorRoadsoftModuleManager, EditShapePolygonLocationState>> _EditShapeStates = new Dictionary<LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd, Dictionary<EntityMirrorRoadsoftModuleManager, EditShapePolygonLocationState>>();

        /// <summary>
        /// Holds one module's edit session on one viewer. A session runs from EnterEdit to EndEdit,
        /// and IsInEdit records whether one is open, so EndEdit and the toggle handlers can tell
        /// which state they are in.
        /// </summary>
        private sealed class EditShapePolygonLocationState : EditShapePointLocationExtension.EditShapeLocationState, IToggleableFeature
        {
            private readonly SelectedShapeNotifier _SelectionNotifier;
            private readonly LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;
            /// <summary>
            /// A struct assigned through this field, so statements like _EditShapes.X = ... change
            /// the stored value in place; copying it into a local first would make changes that are
            /// lost. EndEdit replaces it with a fresh default value, so every reference starts out
            /// null.
            /// </summary>
            private EditShapePolygonLocationState.Shapes _EditShapes;
            /// <summary>
            /// Receives the module's layer type, the asset, the edited polygon shape and the edited
            /// reference when the user confirms with OK; the PolygonReference is passed where a
            /// LinearReference is expected.
            /// </summary>
            private readonly Action<DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType, DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IMirrorableShapeEntity, LorlaRel.RENNORIX.DRAROVEL_Shape, DALRINOR.Roadsoft.Shared.PCL.LinearReference> _UpdateShapeAndReference;

            public EditShapePolygonLocationState(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, BuiltinMapLayer intersectionLayer, BuiltinMapLayer fwSegLayer, BuiltinMapLayer moduleMapLayer, SelectedShapeNotifier selectionNotifier, Action<DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType, DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IMirrorableShapeEntity, LorlaRel.RENNORIX.DRAROVEL_Shape, DALRINOR.Roadsoft.Shared.PCL.LinearReference> updateShapeAndReference, Image editImage)
            {
                this._Viewer = viewer;
                this._SelectionNotifier = selectionNotifier;
                this._UpdateShapeAndReference = updateShapeAndReference;
                this.Image = editImage;
                this.IntersectionLayer = intersectionLayer;
                this.FWSegLayer = fwSegLayer;
                this.ModuleLayer = moduleMapLayer;
            }

            public override Image Image { get; }
            public override string Description
            {
                get
                {
                    var result = "";
                    result += "Feature that allows a user to interact with the map and edit a points position and linear reference. ";
                    result += "Enter Edit Mode: Double right click. ";
                    result += "Changing shapes location and possibly update linear reference: In edit mode, left click the map to update the new location for the shape to that clicked position. ";
                    result += "Update linear reference only: Hover over a road and right click to relocate the linear reference to that position.";
                    return result;
                }

            }
            public override string Name { get { return "Map Point Edit"; } }

            private DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IMirrorableShapeEntity Asset { get; set; }

            private BuiltinMapLayer FWSegLayer { get; set; }

            /// <summary>
            /// True only while the cursor is near a road segment, because
            /// CheckForProposedLinearReference sets the proposal on every move over a segment and
            /// clears it when the cursor leaves.
            /// </summary>
            private bool HasProposedLinearReference
            {
                get { return this._EditShapes.ProposedLinearReference != null; }
            }

            private BuiltinMapLayer IntersectionLayer { get; set; }

            private ModelComparisonForm ModelComparisonForm { get; set; }
            private BuiltinMapLayer ModuleLayer { get; set; }

            private ScratchMapLayer ScratchMap { get; set; }

            /// <summary>
            /// The clone made in EnterEdit that all edits write into. The asset's own reference
            /// stays unchanged so the comparison form can show both, and this clone is applied only
            /// through ApplyNewReference.
            /// </summary>
            private DALRINOR.Roadsoft.Shared.PCL.PolygonReference UpdatePolygonReference { get; set; }
            /// <summary>
            /// Turns a cursor position on a road segment into a reference: the measure point comes
            /// from where the point falls along the arc, scaled into the segment's BMP to EMP
            /// range, and it is tied to the first intersection GetIntersections returns for that
            /// route and measure.
            /// </summary>
            private static DALRINOR.Roadsoft.Shared.PCL.PolygonReference BuildLinearReferenceData(LorlaRel.RENNORIX.DRAROVEL_Shape fwShape, LorlaRel.RENNORIX.DRAROVEL_Point mapPoint)
            {
                var roadID = Convert.ToInt32(fwShape.GetField("ID"));
                var p = Convert.ToInt32(fwShape.GetField("PRNo"));
                var bmp = Convert.ToDecimal(fwShape.GetField("BMP"));
                // The measure span the segment covers, which scales the geometric fraction below.
                var length = Convert.ToDecimal(fwShape.GetField("EMP")) - bmp;

                // The cast throws if the located shape is not an arc; a segment layer of lines is
                // assumed.
                var shape = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)fwShape;
                int part;
                int index;
                part = index = 0;
                double fLocateDist = 0;
                var dist = shape.GetDistanceOnLine(mapPoint, ref part, ref index, ref fLocateDist);
                // Linear interpolation rounded to three places. Example: BMP 1.000, EMP 2.000,
                // dist 250 on an arc 1000 long gives 1.000 + 0.25 × 1.000 = 1.250.
                var mp = bmp + (decimal)(dist / shape.Length()) * length;
                mp = decimal.Round(mp, 3);

                // First() throws when the route has no intersection at that measure; the caller's
                // mouse-move handler catches and displays it.
                var nearestIntersection = MapPointEdit.GetIntersections((DALRINOR.Roadsoft.Shared.PCL.PR)p, (double)mp).First();

                // RefMiles is the distance from the chosen intersection. Example: mp 1.250 and an
                // intersection at MP 1.100 give RefMiles 0.150. OffsetPosition is always 0 here.
                var result = new DALRINOR.Roadsoft.Shared.PCL.PolygonReference
                {
                    LinkID = roadID,
                    CorridorID = p,
                    MeasurePoint = (double)mp,
                    OffsetPosition = 0,
                    PointID = nearestIntersection.PtID,
                    RefMiles = (double)decimal.Round(mp - nearestIntersection.MP, 3)
                };

                return result;
            }

            /// <summary>
            /// Hands the result of the session to the caller: the polygon last rebuilt from the
            /// vertex shapes and the edited reference. It is called only from
            /// ModelComparisonFormFinalized, when the form closes with OK.
            /// </summary>
            private void ApplyNewReference()
            {
                this._UpdateShapeAndReference(
                    ModuleLayer.RSLayerType,
                    Asset,
                    this._EditShapes.NewLocationShape,
                    this.UpdatePolygonReference);
            }

            /// <summary>
            /// Returns the vertex shape under the cursor, or null. A found vertex gets a drag hint
            /// label; otherwise every vertex label is hidden, so a hint disappears once the cursor
            /// moves away.
            /// </summary>
            private LorlaRel.RENNORIX.DRAROVEL_Shape CheckForLineScratchPoints(MouseEventArgs e)
            {
                var scratchLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap.DRAROVELLayer;
                var mapPoint = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                var zoom = _Viewer.Zoom;

                // The search radius is 10 divided by the zoom, so it stays about the same on
                // screen; at zoom 2 it is 5 map units.
                var scratchMapShape = scratchLayer.Locate(mapPoint, 10 / zoom);

                // Only the polygon's vertex shapes count; any other scratch shape under the
                // cursor, such as a segment copy, is treated as no hit.
                if (scratchMapShape != null && _EditShapes.LinePoints.Any(sh => sh.Uid == scratchMapShape.Uid))
                {
                    scratchMapShape.Params.Labels.Value = "Left click to select then drag " + ModuleLayer.Name + " point.";
                    scratchMapShape.Params.Labels.Visible = true;
                    scratchMapShape.Params.Labels.Color = Color.Transparent;
                    scratchMapShape.Params.Labels.Font.Name = "Arial"; scratchMapShape.Params.Labels.Font.Size = 14;
                    scratchMapShape.Params.Labels.Allocator = false;
                }
                else
                {
                    scratchMapShape = null;
                    foreach (var shp in _EditShapes.LinePoints)
                    {
                        shp.Params.Labels.Visible = false;
                    }
                }
                _Viewer.Update();
                return scratchMapShape;
            }
            /// <summary>
            /// Runs on every mouse move during an edit. It keeps at most one proposal: built from
            /// the road segment under the cursor, with its label drawn at the cursor, or removed
            /// when no segment is near.
            /// </summary>
            private void CheckForProposedLinearReference(MouseEventArgs e)
            {

                var fwSegsLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)FWSegLayer.DRAROVELLayer;

                var mapPoint = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                var zoom = _Viewer.Zoom;

                var fwSegShape = fwSegsLayer.Locate(mapPoint, 10 / zoom);

                // No segment near the cursor: drop any earlier proposal and its label so a right
                // click has nothing to apply.
                if (fwSegShape == null)
                {
                    if (_EditShapes.ProposedLinearReferenceShape != null)
                    {// remove the shape if it is there.
                        ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap).Delete(_EditShapes.ProposedLinearReferenceShape.Uid);
                        _EditShapes.ProposedLinearReferenceShape = null;
                        _EditShapes.ProposedLinearReference = null;
                        System.Diagnostics.Trace.WriteLine("Removed linear reference");
                        _Viewer.Update();
                    }
                }
                else
                {
                    var proposedLinearReference = BuildLinearReferenceData(fwSegShape, mapPoint);

                    // The proposal takes its asset identity, layer type and stored coordinates
                    // from the working reference; only the route and measure fields come from the
                    // hovered segment.
                    proposedLinearReference.AssetID = UpdatePolygonReference.AssetID;
                    proposedLinearReference.LayerTypeID = UpdatePolygonReference.LayerTypeID;

                    proposedLinearReference.Longitude = UpdatePolygonReference.Longitude;
                    proposedLinearReference.Latitude = UpdatePolygonReference.Latitude;
                    proposedLinearReference.IsGPSLocated = true;

                    this._EditShapes.ProposedLinearReference = proposedLinearReference;
                    // The label shape is created once and then reused; Reset clears its geometry
                    // so each move draws a single point at the new cursor position.
                    if (this._EditShapes.ProposedLinearReferenceShape == null)
                    {
                        this._EditShapes.ProposedLinearReferenceShape = (LorlaRel.RENNORIX.DRAROVEL_ShapePoint)((LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap).CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point);
                    }
                    this._EditShapes.ProposedLinearReferenceShape.Reset();
                    this._EditShapes.ProposedLinearReferenceShape.AddPart();
                    this._EditShapes.ProposedLinearReferenceShape.AddPoint(mapPoint);
                    // A marker size of 0 leaves only the label text visible.
                    this._EditShapes.ProposedLinearReferenceShape.Params.Marker.Size = 0;

                    this._EditShapes.ProposedLinearReferenceShape.Params.Labels.Value = string.Format("Right click to apply linear reference on {0} at {1} to current selection.", proposedLinearReference.SegmentAlias, proposedLinearReference.MeasurePoint);

                    this._EditShapes.ProposedLinearReferenceShape.Params.Labels.Visible = true;
                    this._EditShapes.ProposedLinearReferenceShape.Params.Labels.Color = Color.Transparent;
                    this._EditShapes.ProposedLinearReferenceShape.Params.Labels.Font.Name = "Arial"; this._EditShapes.ProposedLinearReferenceShape.Params.Labels.Font.Size = 14;
                    this._EditShapes.ProposedLinearReferenceShape.Params.Labels.Allocator = false;
                    System.Diagnostics.Trace.WriteLine("Added linear reference");
                    _Viewer.Update();
                }
            }
            /// <summary>
            /// Redraws the whole overlay from the stored state. With a mouse event, the vertex
            /// being dragged is drawn at the cursor and a separate point shape is added there for
            /// the drop. Without one, the vertices are redrawn where they are.
            /// </summary>
            private void DisplaySnapShapes(MouseEventArgs e = null)
            {
                var scratchLayer = ScratchMap.DRAROVELLayer as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
                // Reverting the scratch layer discards the previous overlay, so each call rebuilds
                // the overlay instead of stacking copies. The shape objects held in _EditShapes
                // keep their coordinates, which the loop below reads.
                scratchLayer.RevertAll();

                // A copy of the asset's stored shape marks where it currently is, drawn as a
                // blue-violet triangle so it stands apart from the polygon being edited.
                _EditShapes.CurrentLocationShape = this.ModuleLayer.GetShapeByAssetID(Asset.ID.ToString()).CreateCopy();
                _EditShapes.CurrentLocationShape.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.TriangleUp;
                _EditShapes.CurrentLocationShape.Params.Marker.Size = -25;
                _EditShapes.CurrentLocationShape.Params.Marker.Color = Color.BlueViolet;
                scratchLayer.AddShape(_EditShapes.CurrentLocationShape);

                // Road segments near the current shape, found with tolerance 40 and the FWSegID
                // field, are drawn so the user can see which roads a new reference could use.
                _EditShapes.NearbyShapes = this.FWSegLayer.GetIntersectingShapes(_EditShapes.CurrentLocationShape, 40, "FWSegID");

                foreach (var fwSeg in _EditShapes.NearbyShapes)
                {
                    scratchLayer.AddShape(fwSeg.Key);
                }

                var mapPoint = default(LorlaRel.RENNORIX.DRAROVEL_Point);
                // Without a mouse event mapPoint keeps its default value and no drop point is
                // created; the check inside the loop also requires e, so that value is never used.
                if (e != null)
                {
                    mapPoint = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                    this._EditShapes.NewLocationLinePoint = ScratchMap.AddPointAsShape(_Viewer, mapPoint);
                }

                // Create a polygon of all the points
                var poly = new LorlaRel.RENNORIX.DRAROVEL_ShapePolygon();
                poly.AddPart();
                var newPoints = new List<LorlaRel.RENNORIX.DRAROVEL_Shape>();
                LorlaRel.RENNORIX.DRAROVEL_Shape newHoverPoint = null;
                // Rebuilds both the polygon and a fresh point shape for each vertex in the same
                // order, because the revert above took the old vertex shapes off the layer.
                foreach (var pt in _EditShapes.LinePoints)
                {
                    var newPoint = new LorlaRel.RENNORIX.DRAROVEL_ShapePoint();
                    newPoint.AddPart();
                    // The vertex being dragged takes the cursor position; every other vertex keeps
                    // the position of its previous shape.
                    if (_EditShapes.CurrentEditLinePoint != null && pt.Uid == _EditShapes.CurrentEditLinePoint.Uid && e != null)
                    {
                        poly.AddPoint(mapPoint);
                        newPoint.AddPoint(mapPoint);
                        newHoverPoint = scratchLayer.AddShape(newPoint);
                        newPoints.Add(newHoverPoint);
                    }
                    else
                    {
                        poly.AddPoint(pt.GetFirstPoint());
                        newPoint.AddPoint(pt.GetFirstPoint());
                        newPoints.Add(scratchLayer.AddShape(newPoint));
                    }
                }

                // The dragged vertex now has a new shape with a new Uid, so CurrentEditLinePoint
                // is moved to it; otherwise the next move or mouse-up would find no matching
                // vertex.
                if (newHoverPoint != null && _EditShapes.CurrentEditLinePoint != null)
                {

                    _EditShapes.CurrentEditLinePoint = newHoverPoint;
                }

                _EditShapes.LinePoints = newPoints;

                // Create a new polygon
                _EditShapes.NewLocationShape = scratchLayer.AddShape(poly);

                // The route, intersection and reference markers are drawn only when the working
                // reference has a corridor greater than 0.
                if (this.UpdatePolygonReference.CorridorID > 0)
                {
                    var intersections = MapPointEdit.GetIntersections((DALRINOR.Roadsoft.Shared.PCL.PR)this.UpdatePolygonReference.CorridorID, this.UpdatePolygonReference.MeasurePoint);
                    var intershapeList = new List<LorlaRel.RENNORIX.DRAROVEL_Shape>();
                    foreach (var intersection in intersections)
                    {
                        var intershape = IntersectionLayer.GetShapeByAssetID(intersection.PtID).CreateCopy();
                        intershape.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.DiagCross;
                        intershape.Params.Marker.Size = -15;
                        intershape.Params.Marker.Color = Color.Red;
                        scratchLayer.AddShape(intershape);
                        intershapeList.Add(intershape);
                    }
                    _EditShapes.IntersectionOptions = intershapeList;

                    // Only show the intersection that this pointref is near to.
                    _EditShapes.IntersectionShape = IntersectionLayer.GetShapeByAssetID(this.UpdatePolygonReference.PointID).CreateCopy();
                    scratchLayer.AddShape(_EditShapes.IntersectionShape);

                    var fwShapeForThisPoint = this.FWSegLayer.GetShapeByAssetID(this.UpdatePolygonReference.LinkID.ToString());

                    _EditShapes.FWSegShp = (LorlaRel.RENNORIX.DRAROVEL_ShapeArc)fwShapeForThisPoint.CreateCopy();
                    _EditShapes.FWSegShp.Params.Line.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
                    _EditShapes.FWSegShp.Params.Line.Width = -4;
                    _EditShapes.FWSegShp.Params.Line.Color = Color.Red;
                    _EditShapes.FWSegShp.Params.Line.OutlineColor = Color.Black;
                    _EditShapes.FWSegShp.Params.Line.OutlineWidth = -1;
                    scratchLayer.AddShape(_EditShapes.FWSegShp);

                    var mp = this.UpdatePolygonReference.MeasurePoint;
                    var bmp = (double)(decimal)fwShapeForThisPoint.GetField("BMP");
                    var emp = (double)(decimal)fwShapeForThisPoint.GetField("EMP");

                    // The fraction of the segment at the measure point. Example: mp 1.25, BMP 1.0,
                    // EMP 2.0 gives 0.25, so the green cross sits a quarter of the way along the
                    // red segment copy.
                    var calcLocationRatio = (mp - bmp) / (emp - bmp);
                    // Only the upper end is clamped, so a measure past EMP puts the cross at the
                    // end of the segment.
                    if (calcLocationRatio > 1) calcLocationRatio = 1;

                    var onLinePoint = _EditShapes.FWSegShp.GetPointOnLine(calcLocationRatio * _EditShapes.FWSegShp.Length(), 0);

                    var onLinePointShape = ScratchMap.AddPointAsShape(_Viewer, onLinePoint);
                    onLinePointShape.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Cross;
                    onLinePointShape.Params.Marker.Size = -25;
                    onLinePointShape.Params.Marker.Color = Color.LawnGreen;
                }

                _Viewer.Update();
            }

            public override void Dispose()
            {
                OnDisposed();
            }

            /// <summary>
            /// Undoes everything EnterEdit set up, and only when an edit is open. Handlers are
            /// detached before the mode is switched back to Select, so the mode change cannot reach
            /// ViewerModeChange.
            /// </summary>
            public override void EndEdit()
            {
                if (IsInEdit)
                {
                    _SelectionNotifier.SelectedShapeChanged -= SelectionNotifierSelectedShapeChanged;
                    _Viewer.MouseMove -= ViewerMouseMove;
                    _Viewer.MouseClick -= ViewerMouseClick;

                    _Viewer.MouseDown -= ViewerMouseDownDuringEdit;
                    _Viewer.ModeChangeEvent -= ViewerModeChange;
                    _Viewer.MouseMove -= ViewerMouseMoveLineEdit;
                    _Viewer.MouseUp -= this.ViewerMouseUpDuringEdit;
                    _Viewer.MouseLeave -= ViewerMouseLeaveLineEdit;

                    ScratchMap.DRAROVELLayer.RevertAll();
                    // IsInEdit is cleared before the form is closed; if closing it leads back here
                    // through ModelComparisonFormFinalized, the second call does nothing.
                    IsInEdit = false;
                    _Viewer.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select;
                    this.ModelComparisonForm.Close();

                    _Viewer.Update();

                    ScratchMap.RemoveLayerFromMap();
                    ScratchMap.Dispose();
                    ScratchMap = null;
                    // A fresh default struct clears every shape reference, so the next session
                    // starts with no stale vertices or proposal.
                    _EditShapes = new Shapes();
                }
            }

            /// <summary>
            /// Starts a session for the module's current selection. The scratch layer has to exist
            /// before InitializeEdit draws into it, and the handlers are attached only after the
            /// edit state is filled in.
            /// </summary>
            public override void EnterEdit()
            {
                ScratchMap = ScratchMapLayer.Create();
                ScratchMap.AddLayerToViewer(_Viewer);

                var asset = this._SelectionNotifier.ModuleManager.CurrentSelection;
                // The cast throws if the current selection is not an IPolygonAsset.
                var pointRef = ((DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IPolygonAsset)asset).PolygonReference;
                // Edits go into this clone; the form receives both the original and the clone to
                // compare them.
                var updatePointRef = pointRef.Clone();

                var visual = ModelComparisonForm.Show(
                    this._SelectionNotifier.ModuleForm,
                    ModelComparisonForm.RelativelyLocated.Without,
                    ModelComparisonForm.LocatedAt.MiddleLeft,
                    typeof(DALRINOR.Roadsoft.Shared.PCL.PolygonReference),
                    pointRef,
                    updatePointRef);
                // The form's Finalized event decides the outcome: OK applies the clone, and any
                // close ends the session.
                visual.Finalized += this.ModelComparisonFormFinalized;

                InitializeEdit(visual, updatePointRef, asset);

                _SelectionNotifier.SelectedShapeChanged += SelectionNotifierSelectedShapeChanged;

                _Viewer.MouseMove += ViewerMouseMove;
                _Viewer.MouseClick += ViewerMouseClick;
                _Viewer.MouseDown += ViewerMouseDownDuringEdit;
                _Viewer.MouseMove += ViewerMouseMoveLineEdit;
                _Viewer.MouseUp += this.ViewerMouseUpDuringEdit;
                _Viewer.MouseLeave += ViewerMouseLeaveLineEdit;
                IsInEdit = true;
                _Viewer.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined;

                // ModeChangeEvent is attached only after the switch to UserDefined above. If that
                // assignment raises the event, it cannot immediately end the edit that was just
                // started.
                _Viewer.ModeChangeEvent += ViewerModeChange;
            }

            /// <summary>
            /// Loads the asset's stored polygon into the session: one scratch point shape per
            /// vertex, which the user can drag, plus an editable copy of the polygon.
            /// DisplaySnapShapes then redraws the full overlay from these.
            /// </summary>
            private void InitializeEdit(ModelComparisonForm comparisonForm, DALRINOR.Roadsoft.Shared.PCL.PolygonReference pointRef, DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IMirrorableShapeEntity asset)
            {
                this.ModelComparisonForm = comparisonForm;
                this.UpdatePolygonReference = pointRef;

                Asset = asset;

                var scratchLayer = ScratchMap.DRAROVELLayer as LorlaRel.RENNORIX.DRAROVEL_LayerVector;

                var originalShape = (LorlaRel.RENNORIX.DRAROVEL_ShapePolygon)this.ModuleLayer.GetShapeByAssetID(Asset.ID.ToString()).CreateCopy();
                var points = originalShape.GetNumPoints();

                var kpx = new List<LorlaRel.RENNORIX.DRAROVEL_Shape>();
                // The loop stops one short of GetNumPoints and reads only part 0, so the ring's
                // last point gets no draggable shape.
                for (int i = 0; i < points - 1; i++)
                {
                    var pt = originalShape.GetPoint(0, i);
                    var newPoint = (LorlaRel.RENNORIX.DRAROVEL_ShapePoint)ScratchMap.AddPointAsShape(_Viewer, pt);
                    kpx.Add(newPoint);

                }
                _EditShapes.LinePoints = kpx;


                _EditShapes.NewLocationShape = scratchLayer.AddShape(originalShape.CreateCopy());
                // DisplaySnapShapes reverts the layer and redraws from LinePoints, replacing the
                // shapes added above with new ones at the same positions.
                DisplaySnapShapes();
            }

            /// <summary>
            /// Tries to find a vertex under the cursor and reports whether one was found; the shape
            /// comes back through the out parameter and is null on a miss.
            /// </summary>
            private bool LinePointSelected(MouseEventArgs e, out LorlaRel.RENNORIX.DRAROVEL_Shape drarovelShape)
            {
                drarovelShape = CheckForLineScratchPoints(e);
                if (drarovelShape != null)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// OK applies the working reference and the edited polygon through the callback; every
            /// other result discards them. Either way the session ends.
            /// </summary>
            private void ModelComparisonFormFinalized(object sender, EventArgs e)
            {
                if (((ModelComparisonForm)sender).DialogResult == DialogResult.OK)
                {
                    ApplyNewReference();
                }
                EndEdit();
            }

            /// <summary>
            /// Used when the cursor leaves the viewer during a drag. It drops the drop point and
            /// rebuilds the polygon from LinePoints as they stand, which during a drag already hold
            /// the dragged vertex at its last cursor position.
            /// </summary>
            private void ResetLinePointTempShape()
            {
                var scratchLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap;

                if (_EditShapes.NewLocationShape != null)
                {
                    scratchLayer.Delete(_EditShapes.NewLocationShape.Uid);
                    _EditShapes.NewLocationShape = null;
                }
                if (_EditShapes.NewLocationLinePoint != null)
                {
                    scratchLayer.Delete(_EditShapes.NewLocationLinePoint.Uid);
                    _EditShapes.NewLocationLinePoint = null;
                }
                var poly = new LorlaRel.RENNORIX.DRAROVEL_ShapePolygon();
                poly.AddPart();
                foreach (var pt in _EditShapes.LinePoints)
                {
                    poly.AddPoint(pt.GetFirstPoint());
                }

                _EditShapes.NewLocationShape = poly;
                scratchLayer.AddShape(poly);

                _Viewer.Update();
            }

            /// <summary>
            /// A change of selection ends the session, because the open edit belongs to the asset
            /// that was selected before.
            /// </summary>
            private void SelectionNotifierSelectedShapeChanged(object sender, EventArgs e)
            {
                EndEdit();
            }

            /// <summary>
            /// Reports whether the cursor, within 5 divided by the zoom, is on the current shape,
            /// the edited polygon, the highlighted segment or one of the nearby segments.
            /// </summary>
            private bool ShapeWasClicked(MouseEventArgs e)
            {
                var scratchLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap.DRAROVELLayer;

                var mapPoint = _Viewer.ScreenToMap(new Point(e.X, e.Y));
                var zoom = _Viewer.Zoom;

                var shp = scratchLayer.Locate(mapPoint, 5 / zoom);
                if (shp == null)
                {
                    return false;
                }
                if (shp.Uid == _EditShapes.CurrentLocationShape.Uid || shp.Uid == _EditShapes.NewLocationShape.Uid)
                {
                    return true;
                }
                if (_EditShapes.FWSegShp != null && shp.Uid == _EditShapes.FWSegShp.Uid)
                {
                    return true;
                }
                if (_EditShapes.NearbyShapes.Any(kv => kv.Key.Uid == shp.Uid))
                {
                    var segshp = _EditShapes.NearbyShapes.First(kv => kv.Key.Uid == shp.Uid);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Finishes a drag on mouse-up. It redraws with the vertex at the cursor, swaps the
            /// temporary dragged shape in LinePoints for the drop point DisplaySnapShapes created,
            /// and removes the temporary shape from the layer.
            /// </summary>
            private void UpdateTempLineLocation(MouseEventArgs e)
            {
                DisplaySnapShapes(e);

                var scratchLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap;

                var shps = new List<LorlaRel.RENNORIX.DRAROVEL_Shape>();
                // CurrentEditLinePoint here is the new shape DisplaySnapShapes just assigned, so
                // the match works on the redrawn list.
                foreach (var pt in _EditShapes.LinePoints)
                {
                    if (pt.Uid == _EditShapes.CurrentEditLinePoint.Uid)
                    {
                        shps.Add(_EditShapes.NewLocationLinePoint);
                    }
                    else
                    {
                        shps.Add(pt);
                    }

                }
                _EditShapes.LinePoints = shps;

                // Both references are cleared afterwards so later mouse moves stop treating a
                // vertex as being dragged.
                scratchLayer.Delete(_EditShapes.CurrentEditLinePoint.Uid);
                _EditShapes.CurrentEditLinePoint = null;
                _EditShapes.NewLocationLinePoint = null;
            }

            /// <summary>
            /// Commits the hovered proposal into the working reference, then redraws the markers
            /// and refreshes the comparison form. The polygon vertices are not changed.
            /// </summary>
            private void UpdateToProposedLinearReference()
            {
                if (_EditShapes.ProposedLinearReference == null)
                {
                    return;
                }

                // CopyTo overwrites the working clone's fields; the asset's original reference is
                // untouched until OK.
                _EditShapes.ProposedLinearReference.CopyTo(this.UpdatePolygonReference);
                this.DisplaySnapShapes();
                this.ModelComparisonForm.UpdateAfterEdit();
            }
            /// <summary>
            /// Any viewer mode change while editing, for example picking another tool, ends the
            /// session.
            /// </summary>
            private void ViewerModeChange(object sender, EventArgs e)
            {
                try
                {
                    if (this.IsInEdit)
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
            /// A right click applies the proposal shown under the cursor. With no proposal, a right
            /// click does nothing here.
            /// </summary>
            private void ViewerMouseClick(object sender, MouseEventArgs e)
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
            /// <summary>
            /// A left press picks the vertex under the cursor as the drag target, or clears the
            /// target, so move and up handlers act only after a press on a vertex.
            /// </summary>
            private void ViewerMouseDownDuringEdit(object sender, MouseEventArgs e)
            {
                try
                {
                    if (e.Button != MouseButtons.Left)
                    {
                        return;
                    }

                    LorlaRel.RENNORIX.DRAROVEL_Shape shp;
                    if (LinePointSelected(e, out shp))
                    {
                        _EditShapes.CurrentEditLinePoint = shp;
                    }
                    else
                    {
                        _EditShapes.CurrentEditLinePoint = null;
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }

            /// <summary>
            /// Leaving the viewer in the middle of a drag cancels the drag and rebuilds the polygon
            /// without the drop point.
            /// </summary>
            private void ViewerMouseLeaveLineEdit(object sender, EventArgs e)
            {
                try
                {
                    if (_EditShapes.CurrentEditLinePoint != null)
                    {
                        ResetLinePointTempShape();
                        _EditShapes.CurrentEditLinePoint = null;
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }

            /// <summary>
            /// Attached only between EnterEdit and EndEdit, so proposals are computed only during a
            /// session.
            /// </summary>
            private void ViewerMouseMove(object sender, MouseEventArgs e)
            {
                try
                {
                    CheckForProposedLinearReference(e);

                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }
            /// <summary>
            /// Redraws on every move while a vertex is held, so the polygon follows the cursor.
            /// </summary>
            private void ViewerMouseMoveLineEdit(object sender, MouseEventArgs e)
            {
                try
                {
                    if (IsInEdit && _EditShapes.CurrentEditLinePoint != null)
                    {
                        DisplaySnapShapes(e);
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }
            /// <summary>
            /// Releasing the button places the held vertex at the release position.
            /// </summary>
            private void ViewerMouseUpDuringEdit(object sender, MouseEventArgs e)
            {
                try
                {
                    if (_EditShapes.CurrentEditLinePoint != null)
                    {
                        UpdateTempLineLocation(e);
                        _EditShapes.CurrentEditLinePoint = null;
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            }

            /// <summary>
            /// Shapes drawn or tracked on the scratch layer during one session, together with the
            /// pending reference proposal.
            /// </summary>
            private struct Shapes
            {
                /// <summary>
                /// The vertex shape currently being dragged; null when no drag is in progress.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_Shape CurrentEditLinePoint;
                public LorlaRel.RENNORIX.DRAROVEL_Shape CurrentLocationShape;
                public MouseEventArgs CurrentPosition;
                public LorlaRel.RENNORIX.DRAROVEL_ShapeArc FWSegShp;
                public IEnumerable<LorlaRel.RENNORIX.DRAROVEL_Shape> IntersectionOptions;
                public LorlaRel.RENNORIX.DRAROVEL_Shape IntersectionShape;
                /// <summary>
                /// One point shape per polygon vertex in ring order; the edited polygon is always
                /// rebuilt from these.
                /// </summary>
                public IEnumerable<LorlaRel.RENNORIX.DRAROVEL_Shape> LinePoints;
                /// <summary>
                /// Nearby road segment shapes as returned by GetIntersectingShapes; only the keys
                /// are drawn and matched.
                /// </summary>
                public Dictionary<LorlaRel.RENNORIX.DRAROVEL_Shape, int> NearbyShapes;
                /// <summary>
                /// The point added at the cursor during a drag, which replaces the dragged vertex
                /// on mouse-up.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_Shape NewLocationLinePoint;
                /// <summary>
                /// The polygon built from LinePoints, passed to the callback when the user
                /// confirms.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_Shape NewLocationShape;

                /// <summary>
                /// The reference built from the hovered segment; null when the cursor is not near a
                /// segment.
                /// </summary>
                public DALRINOR.Roadsoft.Shared.PCL.PolygonReference ProposedLinearReference { get; set; }

                public LorlaRel.RENNORIX.DRAROVEL_ShapePoint ProposedLinearReferenceShape { get; set; }
            }
        }

        /// <summary>
        /// Registers the polygon edit feature of one module on one viewer and returns its state.
        /// The returned object toggles on a right double-click and cleans up when either it or the
        /// viewer is disposed.
        /// </summary>
        public static IToggleableFeature InitializeEditPolygonFeature(this EntityMirrorRoadsoftModuleManager module, LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer, ToolStrip toolStrip, SelectedShapeNotifier selectionNotifier, BuiltinMapLayer iLayer, BuiltinMapLayer fwSegLayer, Action<DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType, DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IMirrorableShapeEntity, LorlaRel.RENNORIX.DRAROVEL_Shape, DALRINOR.Roadsoft.Shared.PCL.LinearReference> updateShapeAndReference)
        {
            // The feature icon is the module's 48x48 edit image.
            var image = FormExtensions.GetImage(module.DBSet.ShapeLayer.ImageProvider, new DALRINOR.Roadsoft.Shared.PCL.ImageTagStack(new DALRINOR.Roadsoft.Shared.PCL.ImageTag[] { DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Actions.Edit, DALRINOR.Roadsoft.Shared.PCL.ImageTag.Tags.Size48x48 }));
            Dictionary<EntityMirrorRoadsoftModuleManager, EditShapePolygonLocationState> modulesOnViewer;
            var state = default(EditShapePolygonLocationState);

            // The module gets a new state unless the viewer's map already holds one for it, in
            // which case a DuplicateKeyException is thrown.
            if (!_EditShapeStates.TryGetValue(viewer, out modulesOnViewer))
            {
                modulesOnViewer = new Dictionary<EntityMirrorRoadsoftModuleManager, EditShapePolygonLocationState>();

                state = new EditShapePolygonLocationState(viewer, iLayer, fwSegLayer, (BuiltinMapLayer)module.MapLayer, selectionNotifier, updateShapeAndReference, image);

                modulesOnViewer.Add(module, state);
            }
            else if (modulesOnViewer.TryGetValue(module, out state))
            {
                throw new DuplicateKeyException(module, "Edit shape location features must only be added once.");
            }
            else
            {
                state = new EditShapePolygonLocationState(viewer, iLayer, fwSegLayer, (BuiltinMapLayer)module.MapLayer, selectionNotifier, updateShapeAndReference, image);

                modulesOnViewer.Add(module, state);
            }

            // The toggle: only a right double-click in Select or UserDefined mode, at the spot of
            // the last right press, for the module that owns the current selection, starts or
            // stops editing.
            MouseEventHandler onMouseDoubleClick = delegate (object sender, MouseEventArgs e)
            {
                try
                {
                    if (viewer.Mode != LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select && viewer.Mode != LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined)
                    {
                        return;
                    }
                    if (e.Button != MouseButtons.Right)
                    {
                        return;
                    }

                    // Compares with the right press recorded by onMouseDown below, so a
                    // double-click counts only when the pointer did not move after that press.
                    if (e.Location != state.MouseDown.Location)
                    {
                        return;
                    }
                    // Several modules can share one viewer; only the module whose selection is
                    // active reacts.
                    if (selectionNotifier.ModuleManager != module)
                    {
                        return;
                    }
                    // Select mode and no open edit starts one; UserDefined mode with an open edit
                    // ends it. Other combinations do nothing.
                    if (state.IsInEdit == false && viewer.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select)
                    {
                        state.EnterEdit();
                    }
                    else if (state.IsInEdit == true && viewer.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined)
                    {
                        state.EndEdit();
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            };
            viewer.MouseDoubleClick += onMouseDoubleClick;

            // Records each right press on the state for the location check in the double-click
            // handler.
            MouseEventHandler onMouseDown = delegate (object sender, MouseEventArgs e)
            {
                try
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        state.MouseDown = e;
                    }
                }
                catch (Exception ex)
                {
                    DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
                }
            };
            viewer.MouseDown += onMouseDown;

            // Ends any open edit, removes the module's entry and detaches both viewer handlers. It
            // can run twice, once for each Disposed event; the second run finds IsInEdit false,
            // the key gone and the handlers already removed, so it changes nothing.
            EventHandler on_Disposed = delegate (object sender, EventArgs args)
            {
                if (state.IsInEdit)
                {
                    state.EndEdit();
                }
                modulesOnViewer.Remove(module);
                viewer.MouseDoubleClick -= onMouseDoubleClick;
                viewer.MouseDown -= onMouseDown;
            };

            // Attached to both the state and the viewer, so cleanup happens whichever one is
            // disposed first.
            state.Disposed += on_Disposed;
            viewer.Disposed += on_Disposed;

            return state;
        }
    }
}
