/*
 * Lets a user move a point asset on the map and reassign its road linear reference, then confirm
 * or discard the change in a comparison form. InitializeEditPointFeature builds one edit state for
 * a module on a viewer and hooks mouse handlers so that a right double click, made where the
 * preceding right mouse-down was, enters or leaves edit mode. While editing, left clicks relocate
 * the asset and derive a reference from the nearest road segment, mouse moves preview a reference
 * on the road under the cursor, and right clicks adopt that preview. Every change is written into
 * a cloned PointReference that the form displays, and a scratch layer is redrawn with markers for
 * the old and new location, nearby segments and intersections. Confirming the form hands the new
 * shape and reference to the caller's callback; the form, a selection change, a viewer mode change
 * and a second double click all finish through EndEdit, which unhooks the handlers and discards
 * the scratch layer.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;
using Convert = System.Convert;
using System.ComponentModel;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class EditShapePointLocationExtension
    {
        /// <summary>
        /// Base for an edit mode that can be toggled as a feature in the Edit category; subclasses
        /// supply the name, image, description and the EnterEdit/EndEdit pair, and only they can
        /// set IsInEdit.
        /// </summary>
        public abstract class EditShapeLocationState : IToggleableFeature
        {
            public event EventHandler Disposed;
            public ToggleableFeatureCategory Category
            {
                get { return ToggleableFeatureCategory.Edit; }
            }

            public abstract void Dispose();

            public abstract string Name { get; }

            public bool IsInEdit { get; protected set; }

            public abstract System.Drawing.Image Image { get; }

            public abstract string Description { get; }

            public abstract void EndEdit();

            public abstract void EnterEdit();

            /// <summary>
            /// The event is copied to a local before the null check so that a handler removed
            /// between the check and the call cannot lead to invoking null.
            /// </summary>
            protected virtual void OnDisposed()
            {
                EventHandler disposable = Disposed;
                if (disposable != null)
                {
                    disposable(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Last right-button mouse-down on the viewer, recorded by the handler
            /// InitializeEditPointFeature attaches; the double-click handler compares its location
            /// with the double click's, so the toggle needs both presses at the same screen point.
            /// </summary>
            public MouseEventArgs MouseDown { get; set; }
        }

        /// <summary>
        /// Point-asset edit mode: it edits a clone of the selected asset's PointReference and draws
        /// all preview markers on a scratch layer that exists only between EnterEdit and EndEdit.
        /// </summary>
        private sealed class EditShapePointLocationState : EditShapeLocationState
        {
            /// <summary>
            /// Per-session marker and proposal state. Being a struct held in a non-readonly field,
            /// its members are assigned in place, and EndEdit clears all of them at once by
            /// assigning a fresh default value.
            /// </summary>
            struct Shapes
            {
                /// <summary>
                /// Reference built while hovering over a road in CheckForProposedLinearReference;
                /// it is null whenever the cursor is away from a segment, and only a right click
                /// adopts it.
                /// </summary>
                public PointReference ProposedLinearReference { get; set; }
                /// <summary>
                /// Label point on the scratch layer showing the proposal text; it is created once
                /// and reshaped on later mouse moves.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_ShapePoint ProposedLinearReferenceShape { get; set; } 
                /// <summary>
                /// Marker for the new position, replaced on each DisplaySnapShapes call; it is the
                /// shape handed to the callback on confirmation, and its first point is reused when
                /// a proposal is adopted.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_Shape NewLocationShape;
                /// <summary>
                /// The asset's shape from the module layer, restyled as a blue-violet triangle so
                /// the stored position stays visible next to the new one.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_Shape CurrentLocationShape;
                /// <summary>
                /// Mouse arguments of the last UpdateEditLocation call, replayed when a different
                /// intersection marker is clicked.
                /// </summary>
                public MouseEventArgs CurrentPosition;
                /// <summary>
                /// Road segments found within 40 meters of the stored location, keyed by shape;
                /// their keys are added to the scratch layer and absorb left clicks.
                /// </summary>
                public System.Collections.Generic.Dictionary<LorlaRel.RENNORIX.DRAROVEL_Shape, int> NearbyShapes;
                /// <summary>
                /// Red-cross markers for the intersections returned for the reference's corridor
                /// and measure point; this stays null until a reference with a positive CorridorID
                /// has been drawn.
                /// </summary>
                public IEnumerable<LorlaRel.RENNORIX.DRAROVEL_Shape> IntersectionOptions;
                /// <summary>
                /// Marker for the intersection named by the reference's PointID; clicking it is
                /// absorbed, while clicking another option replays the last position.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_Shape IntersectionShape;
                /// <summary>
                /// Red outlined line for the segment named by the reference's LinkID, also used to
                /// place the green milepoint cross along its length.
                /// </summary>
                public LorlaRel.RENNORIX.DRAROVEL_ShapeArc FWSegShp;
            }

            /// <summary>
            /// Supplies the current selection and the module form for EnterEdit, and its
            /// SelectedShapeChanged event ends the edit.
            /// </summary>
            private readonly SelectedShapeNotifier _SelectionNotifier;

            /// <summary>
            /// Called once when the comparison form is confirmed, with the module layer type, the
            /// asset, the new location marker and the edited reference.
            /// </summary>
            private readonly Action<RoadsoftLayerType, IMirrorableShapeEntity, LorlaRel.RENNORIX.DRAROVEL_Shape, LinearReference>
                _UpdateShapeAndReference;

            private readonly LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd _Viewer;

            private Shapes _EditShapes;

            public EditShapePointLocationState(LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer,
                BuiltinMapLayer intersectionLayer,
                BuiltinMapLayer fwSegLayer,
                BuiltinMapLayer moduleMapLayer,
                SelectedShapeNotifier selectionNotifier,
                Action<RoadsoftLayerType, IMirrorableShapeEntity, LorlaRel.RENNORIX.DRAROVEL_Shape, LinearReference>
                    updateShapeAndReference,
                System.Drawing.Image editImage)
            {
                _Viewer = viewer;

                _SelectionNotifier = selectionNotifier;

                _UpdateShapeAndReference = updateShapeAndReference;

                Image = editImage;

                IntersectionLayer = intersectionLayer;

                FWSegLayer = fwSegLayer;

                ModuleLayer = moduleMapLayer;
            }


            public override System.Drawing.Image Image { get; }

            /// <summary>
            /// Lists the three gestures: right double click to enter, left click to relocate (and
            /// possibly re-reference), right click over a road to change only the reference.
            /// </summary>
            public override string Description
            {
                get
                {
                    string description = "";
                    description +=
                        "Feature that allows a user to interact with the map and edit a points position and linear reference. ";
                    description += "Enter Edit Mode: Double right click. ";
                    description +=
                        "Changing shapes location and possibly update linear reference: In edit mode, left click the map to update the new location for the shape to that clicked position. ";
                    description +=
                        "Update linear reference only: Hover over a road and right click to relocate the linear reference to that position.";

                    return description.ToString();
                }
            }

            /// <summary>
            /// True while the hover preview holds a reference; ViewerMouseClick checks it before
            /// adopting the proposal.
            /// </summary>
            public bool HasProposedLinearReference
            {
                get { return _EditShapes.ProposedLinearReference != null; }
            }

            private BuiltinMapLayer MiniMapLayer { get; set; }

            public override string Name
            {
                get { return "Map Point Edit"; }
            }

            private IMirrorableShapeEntity Asset { get; set; }

            private BuiltinMapLayer FWSegLayer { get; set; }

            private BuiltinMapLayer IntersectionLayer { get; set; }

            private ModelComparisonForm ModelComparisonForm { get; set; }

            private BuiltinMapLayer ModuleLayer { get; set; }

            private ScratchMapLayer ScratchMap { get; set; }

            /// <summary>
            /// The cloned reference shown as the modified side of the comparison form; every edit
            /// writes into this same object so the form can refresh from it.
            /// </summary>
            private PointReference UpdatePointReference { get; set; }

            /// <summary>
            /// Any viewer mode change during an edit ends it; exceptions are shown to the user
            /// rather than leaving the event handler.
            /// </summary>
            private void ViewerModeChange(object sender, EventArgs e)
            {
                try
                {
                    if (IsInEdit)
                    {
                        EndEdit();
                    }
                }
                catch (Exception exp)
                {
                    CommonUtils.DisplayException(exp);
                }
            }

            /// <summary>
            /// Projects a map point onto a road segment: distance along the arc divided by arc
            /// length gives a ratio that scales the BMP to EMP span. With BMP 1.200, EMP 1.700 and
            /// a point 40% along, mp = 1.2 + 0.4 * 0.5 = 1.400. The first intersection returned for
            /// the segment's PRNo and that milepoint becomes PointID, and RefMiles is mp minus its
            /// MP, so an intersection at 1.250 gives 0.150.
            /// </summary>
            private static PointReference BuildLinearReferenceData(LorlaRel.RENNORIX.DRAROVEL_Shape fwShape,
                LorlaRel.RENNORIX.DRAROVEL_Point mapPoint,
                RoadsoftNetwork network)
            {
                //build link id
                Int32 link =
                    Convert.ToInt32(fwShape.GetField("ID"));

                //get attributes for milepoint and offset from fwsegs
                Int32 pr =
                    Convert.ToInt32(fwShape.GetField("PRNo"));

                decimal BMP = Convert.ToDecimal(fwShape.GetField("BMP"));

                //get line length in miles by subtracting beginning from end
                decimal lineLength = Convert.ToDecimal(fwShape.GetField("EMP")) - BMP;


                //line length * ratio = distance from beginning + beginning milepoint from field
                //get ratio of distance on line to line length.
                LorlaRel.RENNORIX.DRAROVEL_ShapeArc fwSegment = fwShape as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;

                // GetDistanceOnLine fills part, segment and side through ref; they start at zero
                // and only the returned distance is used here.
                double side;
                int part, segment;
                part = segment = 0;
                side = 0;
                double dist = fwSegment.GetDistanceOnLine(mapPoint, ref part, ref segment, ref side) / fwSegment.Length();

                decimal mp = BMP + (decimal)dist * lineLength;
                mp = decimal.Round(mp, 3); //round it after all of the parts have be calculated

                var intersectionsResult = MapPointEdit.GetIntersections((PR)pr, (double)mp);
                // First throws InvalidOperationException on an empty result; every caller runs
                // inside an event handler that catches it and displays it.
                var intersection = intersectionsResult.First();

                // OffsetPosition is fixed at 0; asset, layer type and coordinates are left for the
                // callers to fill in.
                PointReference pointReference = new PointReference()
                {
                    LinkID = link,
                    MeasurePoint = (double)mp,
                    OffsetPosition = 0,
                    CorridorID = pr,
                    PointID = intersection.PtID,
                    RefMiles = (double)decimal.Round(mp - intersection.MP, 3),
                };

                return pointReference;
            }

            /// <summary>
            /// Passes the confirmed edit to the caller's callback, which decides how the asset and
            /// its reference are stored.
            /// </summary>
            private void ApplyNewReference()
            {
                _UpdateShapeAndReference(ModuleLayer.RSLayerType, Asset, _EditShapes.NewLocationShape,
                    UpdatePointReference);
            }

            /// <summary>
            /// Runs on each mouse move during an edit: finds a road segment within 10 / Zoom map
            /// units of the cursor (5 units at zoom 2) and keeps a labelled proposal for it, or
            /// removes the proposal when none is near.
            /// </summary>
            private void CheckForProposedLinearReference(MouseEventArgs e)
            {
                var layer = FWSegLayer.DRAROVELLayer as LorlaRel.RENNORIX.DRAROVEL_LayerVector;

                var mapPoint = _Viewer.ScreenToMap(new System.Drawing.Point(e.X, e.Y));

                double viewerZoom = _Viewer.Zoom;

                var fwShape = layer.Locate(mapPoint, 10 / viewerZoom);

                if (fwShape == null)
                {
                    // Only acts when a proposal exists, so moving over empty map does not delete
                    // or redraw anything.
                    if (_EditShapes.ProposedLinearReferenceShape != null)
                    {
                        ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap).Delete(_EditShapes.ProposedLinearReferenceShape.Uid);
                        _EditShapes.ProposedLinearReferenceShape = null;
                        _EditShapes.ProposedLinearReference = null;
                        Trace.WriteLine("Removed linear reference");
                        _Viewer.Update();
                    }

                    return;
                }

                // The asset class's LinearNetworkComponentAttribute names its network; the
                // matching built-in network is looked up and passed along.
                var networkAtt =
                    Asset.GetType().GetCustomAttribute<LinearNetworkComponentAttribute>();
                var network =
                    RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(rsNetwork => rsNetwork.ID == networkAtt.LinearNetworkID);

                var pointReference = BuildLinearReferenceData(fwShape, mapPoint, network);
                // Asset, layer and coordinates are taken from the edited reference as it stands
                // now, so adopting the proposal changes the linear fields and keeps the shown
                // position.
                pointReference.AssetID = UpdatePointReference.AssetID;
                pointReference.LayerTypeID = UpdatePointReference.LayerTypeID;
                pointReference.Longitude = UpdatePointReference.Longitude;
                pointReference.Latitude = UpdatePointReference.Latitude;
                pointReference.IsGPSLocated = true;
                _EditShapes.ProposedLinearReference = pointReference;

                // Created once per edit; the field is cleared again when the cursor leaves the
                // road or EndEdit resets the struct.
                if (_EditShapes.ProposedLinearReferenceShape == null)
                {
                    _EditShapes.ProposedLinearReferenceShape =
                        ((LorlaRel.RENNORIX.DRAROVEL_LayerVector)ScratchMap).CreateShape(LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point) as LorlaRel.RENNORIX.DRAROVEL_ShapePoint;
                }

                // Reset, AddPart and AddPoint replace the geometry with the single cursor point,
                // so the label follows the mouse.
                _EditShapes.ProposedLinearReferenceShape.Reset();
                _EditShapes.ProposedLinearReferenceShape.AddPart();
                _EditShapes.ProposedLinearReferenceShape.AddPoint(mapPoint);
                _EditShapes.ProposedLinearReferenceShape.Params.Marker.Size = 0;

                // The label names the segment alias and milepoint that a right click would apply.
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Value = string.Format(
                    "Right click to apply linear reference on {0} at {1} to current selection.", pointReference.SegmentAlias,
                    pointReference.MeasurePoint);
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Visible = true;
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Color = System.Drawing.Color.Transparent;
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Font.Name = "Arial";
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Font.Size = 14;
                _EditShapes.ProposedLinearReferenceShape.Params.Labels.Allocator = false;

                Trace.WriteLine("Added linear reference");
                _Viewer.Update();
            }

            /// <summary>
            /// Rebuilds the scratch layer's markers: the new location at mapPoint, the stored
            /// location, nearby segments and, when the edited reference lies on a corridor, its
            /// intersections, its segment and a milepoint cross.
            /// </summary>
            private void DisplaySnapShapes(LorlaRel.RENNORIX.DRAROVEL_Point mapPoint)
            {
                var scratchMapLayer = ScratchMap.DRAROVELLayer as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
                scratchMapLayer.RevertAll();

                // The returned marker is kept so clicks on it are recognised and its point can be
                // reused by UpdateToProposedLinearReference.
                _EditShapes.NewLocationShape = ScratchMap.AddPointAsShape(_Viewer, mapPoint);

                _EditShapes.CurrentLocationShape = ModuleLayer.GetShapeByAssetID((Asset.ID).ToString()).CreateCopy();
                _EditShapes.CurrentLocationShape.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.TriangleUp;
                _EditShapes.CurrentLocationShape.Params.Marker.Size = -25;
                _EditShapes.CurrentLocationShape.Params.Marker.Color = System.Drawing.Color.BlueViolet;

                scratchMapLayer.AddShape(_EditShapes.CurrentLocationShape);

                // Segments are searched within 40 meters of the stored location, not of mapPoint,
                // so the highlighted roads stay put while the new marker moves.
                _EditShapes.NearbyShapes =
                FWSegLayer.GetIntersectingShapes(_EditShapes.CurrentLocationShape, 40 /* meters */, "FWSegID");
                foreach (var fwShape in _EditShapes.NearbyShapes)
                {
                    scratchMapLayer.AddShape(fwShape.Key);
                }
                // Corridor markers need a positive CorridorID; otherwise IntersectionOptions,
                // IntersectionShape and FWSegShp keep whatever they held before, as only EndEdit
                // resets the struct.
                if (UpdatePointReference.CorridorID > 0)
                {
                    var intersections = MapPointEdit.GetIntersections((PR)UpdatePointReference.CorridorID, UpdatePointReference.MeasurePoint);
                    List<DRAROVEL_Shape> intersectionsList = new List<DRAROVEL_Shape>();

                    foreach (var intersection in intersections)
                    {
                        var intersectionShape = IntersectionLayer.GetShapeByAssetID(intersection.PtID).CreateCopy();
                        intersectionShape.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.DiagCross;
                        intersectionShape.Params.Marker.Size = -15;
                        intersectionShape.Params.Marker.Color = System.Drawing.Color.Red;
                        scratchMapLayer.AddShape(intersectionShape);
                        intersectionsList.Add(intersectionShape);
                    }

                    _EditShapes.IntersectionOptions = intersectionsList;
                    _EditShapes.IntersectionShape = IntersectionLayer.GetShapeByAssetID(UpdatePointReference.PointID).CreateCopy();
                    scratchMapLayer.AddShape(_EditShapes.IntersectionShape);

                    var fwseg = FWSegLayer.GetShapeByAssetID(UpdatePointReference.LinkID.ToString());
                    _EditShapes.FWSegShp = fwseg.CreateCopy() as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
                    _EditShapes.FWSegShp.Params.Line.Style = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
                    _EditShapes.FWSegShp.Params.Line.Width = -4;
                    _EditShapes.FWSegShp.Params.Line.Color = System.Drawing.Color.Red;
                    _EditShapes.FWSegShp.Params.Line.OutlineColor = System.Drawing.Color.Black;
                    _EditShapes.FWSegShp.Params.Line.OutlineWidth = -1;
                    scratchMapLayer.AddShape(_EditShapes.FWSegShp);

                    double milepoint = UpdatePointReference.MeasurePoint;

                    // The BMP and EMP fields must hold boxed decimals here, since unboxing to
                    // decimal throws for any other type; BuildLinearReferenceData uses
                    // Convert.ToDecimal instead.
                    double BMP = (double)(decimal)fwseg.GetField("BMP");
                    double EMP = (double)(decimal)fwseg.GetField("EMP");

                    // Fraction of the segment at the milepoint, capped at 1: milepoint 2.25 on BMP
                    // 2.0 to EMP 3.0 gives 0.25, placing the green cross a quarter of the arc's
                    // length from its start.
                    double dist = (milepoint - BMP) / (EMP - BMP);
                    if (dist > 1)
                    {
                        dist = 1;
                    }
                    var line = _EditShapes.FWSegShp.GetPointOnLine(dist * _EditShapes.FWSegShp.Length(), 0);
                    LorlaRel.RENNORIX.DRAROVEL_Shape segmentPoint = (LorlaRel.RENNORIX.DRAROVEL_ShapePoint)ScratchMap.AddPointAsShape(_Viewer, line);
                    segmentPoint.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Cross;
                    segmentPoint.Params.Marker.Size = -25;
                    segmentPoint.Params.Marker.Color = System.Drawing.Color.LawnGreen;
                }

                _Viewer.Update();
            }

            /// <summary>
            /// Only raises Disposed; the handler InitializeEditPointFeature attached to it ends any
            /// edit and detaches the viewer gesture handlers.
            /// </summary>
            public override void Dispose()
            {
                OnDisposed();
            }

            /// <summary>
            /// Undoes EnterEdit: detaches the edit handlers, returns the viewer to Select, closes
            /// the form and drops the scratch layer. When no edit is active it returns at once, so
            /// a second call does nothing.
            /// </summary>
            public override void EndEdit()
            {
                if (IsInEdit == false)
                {
                    return;
                }

                _Viewer.MouseClick -= ViewerMouseClickDuringEdit;
                _SelectionNotifier.SelectedShapeChanged -= SelectionNotifierSelectedShapeChanged;
                _Viewer.MouseMove -= ViewerMouseMove;
                _Viewer.MouseClick -= ViewerMouseClick;
                // ModeChangeEvent is detached before Mode is set back to Select, so this switch
                // does not call back into ViewerModeChange.
                _Viewer.ModeChangeEvent -= ViewerModeChange;

                ScratchMap.DRAROVELLayer.RevertAll();

                // IsInEdit is cleared before the form is closed, so if closing the form raises
                // Finalized and reaches EndEdit again, the guard at the top returns at once.
                IsInEdit = false;
                _Viewer.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select;

                ModelComparisonForm.Close();

                _Viewer.Update();

                ScratchMap.RemoveLayerFromMap();
                ScratchMap.Dispose();
                ScratchMap = null;
                // A fresh default struct drops every marker reference and the proposal, so the
                // next EnterEdit starts empty.
                _EditShapes = new Shapes();
            }

            /// <summary>
            /// Requires the current selection to implement IPoint; its PointReference is cloned so
            /// edits touch only the copy until the form is confirmed and the callback applies it.
            /// </summary>
            public override void EnterEdit()
            {
                // The scratch layer must exist before InitializeEdit, because DisplaySnapShapes
                // draws into it.
                ScratchMap = ScratchMapLayer.Create();
                ScratchMap.AddLayerToViewer(_Viewer);


                // The selection at entry is the asset for the whole session; a later selection
                // change ends the edit rather than switching assets.
                var asset = _SelectionNotifier.ModuleManager.CurrentSelection;

                PointReference selectedShapePointRef = ((IPoint)asset).PointReference;

                PointReference modifiedPointReference = selectedShapePointRef.Clone();

                var comparisonForm = ModelComparisonForm.Show(_SelectionNotifier.ModuleForm,
                    ModelComparisonForm.RelativelyLocated.Without, ModelComparisonForm.LocatedAt.TopLeft,
                    typeof(PointReference),
                    selectedShapePointRef, modifiedPointReference);

                comparisonForm.Finalized += ModelComparisonFormFinalized;

                InitializeEdit(comparisonForm, modifiedPointReference, asset);

                // Two MouseClick handlers are attached: ViewerMouseClickDuringEdit takes left
                // clicks and ViewerMouseClick takes right clicks.
                _SelectionNotifier.SelectedShapeChanged += SelectionNotifierSelectedShapeChanged;
                _Viewer.MouseClick += ViewerMouseClickDuringEdit;
                _Viewer.MouseMove += ViewerMouseMove;
                _Viewer.MouseClick += ViewerMouseClick;
                _Viewer.Mode = LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined;
                IsInEdit = true;

                // Attached only after Mode becomes UserDefined, so the switch made just above
                // cannot reach ViewerModeChange and end the edit it has just started.
                _Viewer.ModeChangeEvent += ViewerModeChange;
            }

            /// <summary>
            /// Stores the form, the cloned reference and the asset, then draws the first markers at
            /// the asset's current position, so the new marker starts on top of the stored one.
            /// </summary>
            private void InitializeEdit(ModelComparisonForm comparisonForm, PointReference pointRef,
                IMirrorableShapeEntity asset)
            {
                ModelComparisonForm = comparisonForm;

                UpdatePointReference = pointRef;

                Asset = asset;

                // The module layer's shape for this asset must be a point shape for this cast; its
                // first point is the asset's current map position.
                LorlaRel.RENNORIX.DRAROVEL_ShapePoint srcShp =
                    (LorlaRel.RENNORIX.DRAROVEL_ShapePoint)
                    ModuleLayer.GetShapeByAssetID((Asset.ID)
                        .ToString()).CreateCopy();

                DisplaySnapShapes(srcShp.GetFirstPoint());
            }


            /// <summary>
            /// An OK result applies the edit through the callback; any other result discards it.
            /// The edit ends either way.
            /// </summary>
            private void ModelComparisonFormFinalized(object sender, EventArgs e)
            {
                if (((ModelComparisonForm)sender).DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    ApplyNewReference();
                }

                EndEdit();
            }

            /// <summary>
            /// A new selection ends the edit, since the clone, form and markers belong to the asset
            /// selected on entry.
            /// </summary>
            private void SelectionNotifierSelectedShapeChanged(object sender, EventArgs e)
            {
                EndEdit();
            }

            /// <summary>
            /// Decides whether a left click hit one of the scratch layer's own markers; a hit means
            /// the caller does not relocate the asset.
            /// </summary>
            private bool ShapeWasClicked(MouseEventArgs e)
            {
                var layer = ScratchMap.DRAROVELLayer as LorlaRel.RENNORIX.DRAROVEL_LayerVector;
                var mapPoint = _Viewer.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
                double zoomScale = _Viewer.Zoom;

                // Tolerance of 5 / Zoom map units, half the reach used for hover proposals.
                var shp = layer.Locate(mapPoint, 5 / zoomScale);
                if (shp == null)
                {
                    return false;
                }

                // The stored and new location markers are always checked, as DisplaySnapShapes has
                // set both before any click can arrive.
                if (shp.Uid == _EditShapes.CurrentLocationShape.Uid || shp.Uid == _EditShapes.NewLocationShape.Uid)
                {
                    return true;
                }

                if (_EditShapes.FWSegShp != null && shp.Uid == _EditShapes.FWSegShp.Uid)
                {
                    return true;
                }

                // Clicking an intersection marker other than the current one replays the last
                // position through UpdateEditLocation, then continues with the remaining checks.
                if (_EditShapes.IntersectionOptions != null && _EditShapes.IntersectionOptions.Any(ishp => ishp.Uid == shp.Uid))
                {
                    if (_EditShapes.IntersectionShape.Uid == shp.Uid)
                        return true;
                    UpdateEditLocation(_EditShapes.CurrentPosition);
                }

                // Nearby segment markers also absorb the click, so clicking a highlighted road
                // does not move the asset.
                if (_EditShapes.NearbyShapes.Any(kv => kv.Key.Uid == shp.Uid))
                {
                    KeyValuePair<LorlaRel.RENNORIX.DRAROVEL_Shape, int> fwShape = _EditShapes.NearbyShapes.First(kv => kv.Key.Uid == shp.Uid);
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Moves the edit to the clicked point: the nearest segment within the search
            /// increments gives a new reference, or the linear fields fall back to
            /// PointReference.DefaultValue when none is found. Coordinates come from the click in
            /// both cases.
            /// </summary>
            private void UpdateEditLocation(MouseEventArgs mouseEventArgs)
            {
                var mapPoint = _Viewer.ScreenToMap(mouseEventArgs.Location);

                // Search increments depend on the scratch map's units and are tried by
                // NearestShapeWithinSearchRange around the clicked point.
                var searchIncrementsFeet = MapPointEdit.InitializeSearchIncrements(ScratchMap.GetUnits());

                LorlaRel.RENNORIX.DRAROVEL_Shape nearestFWSeg =
                    FWSegLayer.NearestShapeWithinSearchRange(mapPoint, searchIncrementsFeet);

                // Saved so ShapeWasClicked can replay this position when another intersection
                // marker is clicked.
                _EditShapes.CurrentPosition = mouseEventArgs;

                if (nearestFWSeg != null)
                {
                    //update asset position point reference
                    var networkAtt =
                    Asset.GetType().GetCustomAttribute<LinearNetworkComponentAttribute>();
                    var network =
                        RoadsoftNetwork.BuiltinNetworks.FirstOrDefault(
                            rsNetwork => rsNetwork.ID == networkAtt.LinearNetworkID);

                    PointReference pr = BuildLinearReferenceData(nearestFWSeg, mapPoint,
                        network);

                    // AssetID and LayerTypeID are carried over because BuildLinearReferenceData
                    // leaves them unset; CopyTo then writes into the object the form displays.
                    pr.AssetID = UpdatePointReference.AssetID;
                    pr.LayerTypeID = UpdatePointReference.LayerTypeID;
                    pr.CopyTo(UpdatePointReference);
                }
                else
                {
                    // flagged because this is None, or Null could be None because the attached shape location is off the network,
                    // which means it is unreferanced but located. Or is None beacuase the shape itself is unlocated.
                    UpdatePointReference.LinkID = PointReference.DefaultValue.LinkID;
                    UpdatePointReference.MeasurePoint = PointReference.DefaultValue.MeasurePoint;
                    UpdatePointReference.OffsetPosition = PointReference.DefaultValue.OffsetPosition;
                    UpdatePointReference.CorridorID = PointReference.DefaultValue.CorridorID;
                    UpdatePointReference.PointID = PointReference.DefaultValue.PointID;
                    UpdatePointReference.RefMiles = PointReference.DefaultValue.RefMiles;
                }

                //lookup normal map 
                var layer = ScratchMap.DRAROVELLayer as LorlaRel.RENNORIX.DRAROVEL_LayerVector;

                // Coordinates are set after the copy, so the clicked position, converted from the
                // scratch layer's coordinate system, is what remains.
                GeoPosition newDisplayLocationInGeoPosition = new GeoPosition(mapPoint, layer.CS);

                UpdatePointReference.Longitude = newDisplayLocationInGeoPosition.Longitude;
                UpdatePointReference.Latitude = newDisplayLocationInGeoPosition.Latitude;
                UpdatePointReference.IsGPSLocated = true;

                // Markers are redrawn around the new point before the form refreshes from the
                // changed reference.
                DisplaySnapShapes(mapPoint);

                // NOTE: If we wanted to get rid of the comparison form, we would need to include the point ref
                // in the GetMapInformationForEntity and trigger mapUpdate event every time (might be too busy)
                // As of now we are only triggering it finalizing.

                ModelComparisonForm.UpdateAfterEdit();
            }

            /// <summary>
            /// Adopts the hover proposal: copies it into the edited reference and redraws at the
            /// current new-location marker, so the map position stays and only the linear reference
            /// changes.
            /// </summary>
            private void UpdateToProposedLinearReference()
            {
                if (_EditShapes.ProposedLinearReference == null) { return; }
                _EditShapes.ProposedLinearReference.CopyTo(UpdatePointReference);
                DisplaySnapShapes(_EditShapes.NewLocationShape.GetFirstPoint());
                ModelComparisonForm.UpdateAfterEdit();
            }

            /// <summary>
            /// Right clicks only, and only during an edit; without a proposal a right click does
            /// nothing here.
            /// </summary>
            private void ViewerMouseClick(object sender, MouseEventArgs e)
            {
                try
                {
                    if (!IsInEdit)
                    {
                        return;
                    }

                    if (e.Button != System.Windows.Forms.MouseButtons.Right) { return; }

                    if (HasProposedLinearReference)
                    {
                        UpdateToProposedLinearReference();
                    }
                }
                catch (Exception exp)
                {
                    CommonUtils.DisplayException(exp);
                }
            }

            /// <summary>
            /// Left clicks only: a click on an existing marker is absorbed, while a click anywhere
            /// else relocates the asset.
            /// </summary>
            private void ViewerMouseClickDuringEdit(object sender, MouseEventArgs e)
            {
                try
                {
                    if (e.Button != System.Windows.Forms.MouseButtons.Left) { return; }

                    if (ShapeWasClicked(e) == true)
                    {
                        return;
                    }

                    UpdateEditLocation(e);
                }
                catch (Exception exp)
                {
                    CommonUtils.DisplayException(exp);
                }
            }

            /// <summary>
            /// Keeps the hover proposal current; this handler is attached only between EnterEdit
            /// and EndEdit.
            /// </summary>
            private void ViewerMouseMove(object sender, MouseEventArgs e)
            {
                try
                {
                    CheckForProposedLinearReference(e);
                }
                catch (Exception exp)
                {
                    CommonUtils.DisplayException(exp);
                }
            }
        }

        /// <summary>
        /// Edit states by viewer, then by module; for a viewer listed here, a module already
        /// present may not register a second feature.
        /// </summary>
        static readonly Dictionary<LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd, Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLocationState>> _EditShapeStates =
            new Dictionary<LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd, Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLocationState>>();

        /// <summary>
        /// Builds the point-edit state for a module on a viewer and attaches the gestures that
        /// toggle it, plus cleanup that runs when either the state or the viewer is disposed.
        /// Returns the state as a toggleable feature.
        /// </summary>
        public static IToggleableFeature InitializeEditPointFeature(
            this EntityMirrorRoadsoftModuleManager module,
            LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer,
            ToolStrip toolStrip,
            SelectedShapeNotifier selectionNotifier,
            BuiltinMapLayer iLayer,
            BuiltinMapLayer fwSegLayer,
            Action<RoadsoftLayerType, IMirrorableShapeEntity, LorlaRel.RENNORIX.DRAROVEL_Shape, LinearReference>
                updateShapeAndReference)
        {
            // The feature's image is the 48x48 Edit icon from the module's shape layer image
            // provider.
            ImageTagStack editImageTagStack = new ImageTagStack(ImageTag.Tags.Actions.Edit, ImageTag.Tags.Size48x48);

            var editImage = module.DBSet.ShapeLayer.ImageProvider.GetImage(editImageTagStack);

            EditShapeLocationState editShapeLocationState;

            Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLocationState> modulesOnViewer;

            // Both branches build the same state; the second also rejects a module already
            // registered under this viewer.
            if (_EditShapeStates.TryGetValue(viewer, out modulesOnViewer) == false)
            {
                modulesOnViewer = new Dictionary<EntityMirrorRoadsoftModuleManager, EditShapeLocationState>();

                editShapeLocationState = new EditShapePointLocationState(viewer, iLayer, fwSegLayer, (BuiltinMapLayer)module.MapLayer, selectionNotifier,
                    updateShapeAndReference, editImage);

                modulesOnViewer.Add(module, editShapeLocationState);
            }
            else
            {
                // A module already present for this viewer throws DuplicateKeyException before a
                // second state is built.
                if (modulesOnViewer.TryGetValue(module, out editShapeLocationState))
                {
                    throw new DuplicateKeyException(module, "Edit shape location features must only be added once.");
                }

                editShapeLocationState = new EditShapePointLocationState(viewer, iLayer, fwSegLayer, (BuiltinMapLayer)module.MapLayer,
                    selectionNotifier, updateShapeAndReference, editImage);

                modulesOnViewer.Add(module, editShapeLocationState);
            }

            // Toggle handler: a right double click at the spot of the last right mouse-down, while
            // the viewer is in Select or UserDefined mode and the notifier's module is this one.
            MouseEventHandler viewerMouseDoubleClick =
                (sender, e) =>
                {
                    try
                    {
                        if (viewer.Mode != LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select && viewer.Mode != LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined)
                        {
                            return;
                        }

                        if (e.Button != MouseButtons.Right) { return; }

                        // Both presses must land on the same screen point, so a drag between them
                        // does not toggle.
                        if (e.Location != editShapeLocationState.MouseDown.Location) { return; }

                        // Several modules can share a viewer; only the module owning the current
                        // selection responds.
                        if (selectionNotifier.ModuleManager != module)
                        {
                            return;
                        }

                        // Select mode with no edit enters; UserDefined mode during an edit leaves;
                        // other combinations do nothing.
                        if (editShapeLocationState.IsInEdit == false && viewer.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.Select)
                        {
                            editShapeLocationState.EnterEdit();
                        }
                        else if (editShapeLocationState.IsInEdit == true && viewer.Mode == LorlaRel.RENNORIX.DRAROVEL_ViewerMode.UserDefined)
                        {
                            editShapeLocationState.EndEdit();
                        }
                    }
                    catch (Exception exp)
                    {
                        CommonUtils.DisplayException(exp);
                    }
                };

            viewer.MouseDoubleClick += viewerMouseDoubleClick;

            // Records each right mouse-down so the double-click check has a position to compare
            // against.
            MouseEventHandler viewerMouseDown =
                (s, e) =>
                {
                    try
                    {
                        if (e.Button == MouseButtons.Right)
                        {
                            editShapeLocationState.MouseDown = e;
                        }
                    }
                    catch (Exception exp)
                    {
                        CommonUtils.DisplayException(exp);
                    }
                };

            viewer.MouseDown += viewerMouseDown;

            // Cleanup shared by the state's and the viewer's Disposed events: ends any edit,
            // removes the module from its viewer map and detaches the two gesture handlers. A
            // second run changes nothing, as EndEdit checks IsInEdit, Remove ignores a missing key
            // and detaching an absent handler has no effect.
            EventHandler viwerDestroyHandler =
                (sender, args) =>
                {
                    if (editShapeLocationState.IsInEdit)
                    {
                        editShapeLocationState.EndEdit();
                    }

                    // clean up data
                    modulesOnViewer.Remove(module);
                    viewer.MouseDoubleClick -= viewerMouseDoubleClick;
                    viewer.MouseDown -= viewerMouseDown;
                };

            // Disposing the state and disposing the viewer both lead to the same cleanup.
            editShapeLocationState.Disposed += viwerDestroyHandler;

            viewer.Disposed += viwerDestroyHandler;

            return editShapeLocationState;
        }
    }
}
