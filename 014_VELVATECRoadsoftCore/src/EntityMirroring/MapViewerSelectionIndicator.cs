/*
 * Shows which vector-layer shapes are selected on a map viewer by drawing buffered outlines of
 * them on a separate scratch layer, and keeps a per-layer record of the selection. The constructor
 * styles and attaches that scratch layer, registers zoom, pan, drag-select and click-select
 * features, and creates one empty selection list per supplied layer. Viewer clicks and drag
 * polygons arrive in OnShapeClicked and OnShapesCapturedByPolygon, which clear, add or remove
 * ShapeSelection entries. Each entry pairs a source shape with its drawn buffer, so the dictionary
 * and the scratch layer must always be changed together. Callers can also add or remove selections
 * directly, read them back as shape Uids, and listen to MapSelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Tatuk;
using static VELVATEC.Tatuk.TatukUtils;
using Image = System.Drawing.Image;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public partial class MapViewerSelectionIndicator : IDisposable,
        IMapSelectionChangedNotifier
    {
        /// <summary>
        /// Links a selected source shape to the buffer shape drawn for it on the scratch layer.
        /// </summary>
        private class ShapeSelection
        {
            public ShapeSelection(DRAROVEL_Shape shape, DRAROVEL_Shape selectionShape)
            {
                SelectedShape = shape;
                SelectionShape = selectionShape;

                // Duplicate checks compare this "ID" field value. The unboxing cast throws if the
                // field does not hold a boxed int.
                ID = (int)shape.GetField("ID");
            }
            public int ID { get; }
            public DRAROVEL_Shape SelectedShape { get; }
            public DRAROVEL_Shape SelectionShape { get; }
        }

        /// <summary>
        /// One list per tracked layer, created in the constructor. Every lookup below assumes the
        /// layer is already a key.
        /// </summary>
        private readonly Dictionary<DRAROVEL_LayerVector, List<ShapeSelection>> _Selections =
            new Dictionary<DRAROVEL_LayerVector, List<ShapeSelection>>();
        private readonly IEnumerable<MapLayer> _Layers;
        private readonly ScratchMapLayer _SelectShapeScratchLayer;
        private readonly DRAROVEL_ViewerWnd _Viewer;

        public MapViewerSelectionIndicator(
            DRAROVEL_ViewerWnd viewer, 
            IEnumerable<MapLayer> layers,
            ObservableCollection<IToggleableFeature> mapFeatures,
            ImageProvider imageProvider)
        {
            _Viewer = viewer;
            _Layers = layers;
            _SelectShapeScratchLayer = ScratchMapLayer.Create(true);

            // The scratch layer uses the viewer's coordinate system, so the buffers line up with
            // the source shapes.
            _SelectShapeScratchLayer.DRAROVELLayer.SetCSByEPSG(_Viewer.CS.EPSG);
            _SelectShapeScratchLayer.DRAROVELLayer.CachedPaint = false;
            
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Marker.Size = -10;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Marker.Style = DRAROVEL_MarkerStyle.Circle;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Marker.Color = Color.SaddleBrown;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Marker.OutlineColor = Color.Red;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Marker.OutlineWidth = -2;
            

            _SelectShapeScratchLayer.DRAROVELLayer.Params.Line.Width = -4;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Line.OutlineWidth = -1;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Line.Color = Color.Aqua;

            _SelectShapeScratchLayer.DRAROVELLayer.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Solid;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Area.OutlinePattern = DRAROVEL_BrushStyle.FDiagonal;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Area.OutlineWidth = -4;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Area.Color = Color.Aqua;
            _SelectShapeScratchLayer.DRAROVELLayer.Params.Area.OutlineColor = Color.Aqua;
            _SelectShapeScratchLayer.DRAROVELLayer.Transparency = 75;
            _SelectShapeScratchLayer.AddLayerToViewer(_Viewer);

            // Each feature gets its icon and is added to mapFeatures, where it can be toggled. The
            // feature objects are returned by the viewer's extension methods.
            Image image = imageProvider.GetImage(new ImageTagStack(new ImageTag[] { RoadsoftMapTags.MapZoom }));
            IToggleableFeature toggler = viewer.MouseWheelZoomInitialize(image);
            mapFeatures.Add(toggler);

            image = imageProvider.GetImage(new ImageTagStack(new ImageTag[] { RoadsoftMapTags.MapPan }));
            toggler = viewer.RightClickScroll(image);
            mapFeatures.Add(toggler);

            image = imageProvider.GetImage(new ImageTagStack(new ImageTag[] { RoadsoftMapTags.MapDragSelect }));
            // Dictionary.Keys is a live view of the dictionary. The layers added by the loop below
            // therefore show up whenever the drag and click features enumerate it, even though the
            // loop runs after this call.
            toggler = _Viewer.DragSelect(_Selections.Keys, OnShapesCapturedByPolygon, image);
            mapFeatures.Add(toggler);

            image = imageProvider.GetImage(new ImageTagStack(new ImageTag[] { RoadsoftMapTags.MapSelect }));
            toggler = _Viewer.ClickSelect(_Selections.Keys, OnShapeClicked, image);
            mapFeatures.Add(toggler);

            foreach (var layer in _Layers)
            {
                // The cast throws if a MapLayer does not wrap a vector layer.
                var vecLayer = (DRAROVEL_LayerVector) layer.DRAROVELLayer;
                _Selections.Add(vecLayer, new List<ShapeSelection>());
            }
        }

        /// <summary>
        /// Builds a new snapshot dictionary on each read. The value sequences are deferred Selects
        /// over the live lists, so they reflect later changes when enumerated. They report Uid, not
        /// the "ID" field used for duplicate checks.
        /// </summary>
        public IReadOnlyDictionary<DRAROVEL_LayerVector, IEnumerable<int>> MapSelections =>
            new ReadOnlyDictionary<DRAROVEL_LayerVector, IEnumerable<int>>(
                _Selections.ToDictionary(kvp => kvp.Key, kv => kv.Value.Select(sel => (int)sel.SelectedShape.Uid)));

        /// <summary>
        /// All four Add*Selection helpers follow the same steps. Each buffers the shape (distance 5
        /// for arcs and polygons, 10 for points and multipoints) and converts the buffer to an arc.
        /// Each then adds a copy to the scratch layer and returns the shape AddShape gives back;
        /// that shape's Uid is what RemoveShapeSelection deletes later.
        /// </summary>
        private DRAROVEL_Shape AddArcSelection(DRAROVEL_ShapeArc shp)
        {
            DRAROVEL_Shape buffer = TatukTopology.MakeBuffer(shp, 5);
            buffer = buffer.AsArc(); //conversion to arc required to cope with incorrect MapInfo generated latlongs - see MMSRAP-1824

            buffer = _SelectShapeScratchLayer.DRAROVELLayer.AddShape(buffer.CreateCopy());
            return buffer;
        }

        private DRAROVEL_Shape AddPointSelection(DRAROVEL_ShapePoint shp)
        {
            DRAROVEL_Shape buffer = TatukTopology.MakeBuffer(shp, 10);
            buffer = buffer.AsArc(); //conversion to arc required to cope with incorrect MapInfo generated latlongs - see MMSRAP-1824
            buffer = _SelectShapeScratchLayer.DRAROVELLayer.AddShape(buffer.CreateCopy());

            return buffer;
        }

        private DRAROVEL_Shape AddMultiPointSelection(DRAROVEL_ShapeMultiPoint shp)
        {
            DRAROVEL_Shape buffer = TatukTopology.MakeBuffer(shp, 10);
            // Same arc conversion as the other helpers.
            buffer = buffer.AsArc();
            buffer = _SelectShapeScratchLayer.DRAROVELLayer.AddShape(buffer.CreateCopy());

            return buffer;
        }

        private DRAROVEL_Shape AddPolygonSelection(DRAROVEL_ShapePolygon shp)
        {
            DRAROVEL_Shape buffer = TatukTopology.MakeBuffer(shp, 5);
            buffer = buffer.AsArc(); //conversion to arc required to cope with incorrect MapInfo generated latlongs - see MMSRAP-1824
            buffer = _SelectShapeScratchLayer.DRAROVELLayer.AddShape(buffer.CreateCopy());

            return buffer;
        }

        /// <summary>
        /// Picks a buffer helper by geometry type. Any other shape type throws
        /// ArgumentOutOfRangeException before anything is drawn.
        /// </summary>
        private ShapeSelection AddShapeSelection(DRAROVEL_Shape shp)
        {
            DRAROVEL_Shape selectionShape = null;
            switch (shp.ShapeType)
            {
                case DRAROVEL_ShapeType.Point:
                    selectionShape = AddPointSelection((DRAROVEL_ShapePoint)shp);
                    break;

                case DRAROVEL_ShapeType.MultiPoint:
                    selectionShape = AddMultiPointSelection((DRAROVEL_ShapeMultiPoint)shp);
                    break;

                case DRAROVEL_ShapeType.Arc:
                    selectionShape = AddArcSelection((DRAROVEL_ShapeArc)shp);
                    break;

                case DRAROVEL_ShapeType.Polygon:
                    selectionShape = AddPolygonSelection((DRAROVEL_ShapePolygon)shp);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return new ShapeSelection(shp, selectionShape);
        }

        /// <summary>
        /// Adds only shapes whose "ID" is not already in that layer's list, so a repeated drag does
        /// not draw a second buffer. First throws if a result layer is not one of the tracked
        /// layers.
        /// </summary>
        private void AddShapeSelections(Dictionary<DRAROVEL_LayerVector, List<DRAROVEL_Shape>> newlySelectedShapes)
        {
            foreach (var kvp in newlySelectedShapes)
            {
                var newSelLayer = kvp.Key;
                var drarovelLayerShapeSelections = _Selections.First(sels => sels.Key == newSelLayer);
                foreach (var newShape in kvp.Value)
                {
                    var selectedShape = drarovelLayerShapeSelections.Value.Any(shapeSelection => shapeSelection.ID == (int)newShape.GetField("ID"));
                    if (!selectedShape)
                    {
                        var buffer = AddShapeSelection(newShape);
                        drarovelLayerShapeSelections.Value.Add(buffer);
                    }
                }
            }
        }

        /// <summary>
        /// Reverts the scratch layer and empties every list so that both stay in step. Handlers
        /// pass false to combine the clear with their own additions and raise only one change
        /// event.
        /// </summary>
        public void ClearSelections(bool triggerMapSelectionChanged = true)
        {
            _SelectShapeScratchLayer.DRAROVELLayer.RevertAll();
            foreach (var kvp in _Selections)
            {
                kvp.Value.Clear();
            }
            if (triggerMapSelectionChanged)
                OnMapSelectionChanged();
        }

        public void Dispose()
        {
            ((IDisposable)this).Dispose();
        }

        /// <summary>
        /// Setting the event to null drops every subscriber, so nothing is notified after disposal.
        /// </summary>
        void IDisposable.Dispose()
        {
            _SelectShapeScratchLayer?.Dispose() ;
            _SelectShapeScratchLayer.RemoveLayerFromMap();
            
            MapSelectionChanged = null;
        }

        /// <summary>
        /// An untracked layer yields an empty list instead of throwing. Like MapSelections, the
        /// result is deferred over the live list.
        /// </summary>
        public IEnumerable<int> LayerSelections(DRAROVEL_LayerVector layer)
        {
            if (_Selections.TryGetValue(layer, out var selectedShapes))
            {
                return selectedShapes.Select(sel => (int)sel.SelectedShape.Uid);
            }

            return new List<int>();
        }

        /// <summary>
        /// The layer is matched by Name, so a different layer object with the same name finds the
        /// stored key. First throws if no tracked layer has that name. The viewer's visible extent
        /// is repainted and the event is raised even when the id was not found; the return value
        /// tells the cases apart.
        /// </summary>
        public bool RemoveShapeSelection(DRAROVEL_LayerVector layer, int id)
        {
            var found = false;
            List<ShapeSelection> selections = null;
            var selectedLayer = _Selections.First(lr => lr.Key.Name == layer.Name).Key;
            _Selections.TryGetValue(selectedLayer, out selections);

            var selection = selections.FirstOrDefault(sh => sh.ID == id);

            if (selection != null)
            {
                RemoveShapeSelection(selection);
                selections.Remove(selection);
                found = true;
            }

            _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
            OnMapSelectionChanged();
            return found;
        }

        /// <summary>
        /// Deletes only the drawn buffer. Callers must also remove the entry from its list.
        /// </summary>
        private void RemoveShapeSelection(ShapeSelection selection)
        {
            _SelectShapeScratchLayer.DRAROVELLayer.Delete(selection.SelectionShape.Uid);
        }

        protected virtual void OnMapSelectionChanged()
        {
            MapSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Matches the layer by Name, as the removal does. An already selected shape is not added
        /// twice, but the change event is still raised. Nothing is repainted here.
        /// </summary>
        public void AddShapeSelection(DRAROVEL_LayerVector layer, DRAROVEL_Shape shape)
        {
            List<ShapeSelection> selections = null;
            var selectedLayer = _Selections.First(lr => lr.Key.Name == layer.Name).Key;
            _Selections.TryGetValue(selectedLayer, out selections);

            var shapeSelected = selections.FirstOrDefault(sh => sh.ID == (int)shape.GetField("ID"));
            if (shapeSelected == null)
            {
                var selectionShape = AddShapeSelection(shape);
                selections.Add(selectionShape);
            }
            OnMapSelectionChanged();
        }


        /// <summary>
        /// Toggle behaviour: clicking a selected shape deselects it whether or not Ctrl is held.
        /// Clicking an unselected shape without Ctrl replaces the whole selection; with Ctrl it is
        /// added.
        /// </summary>
        private void OnShapeClicked(DRAROVEL_LayerVector layer, DRAROVEL_Shape shp)
        {
            var ctrlPressed = Control.ModifierKeys.HasFlag(Keys.Control);

            List<ShapeSelection> selections = null;
            _Selections.TryGetValue(layer, out selections);

            var shapeSelected = selections.FirstOrDefault(sh => sh.ID == (int)shp.GetField("ID"));
            if (shapeSelected == null)
            {
                // ClearSelections empties this same list object, so the Add below leaves it
                // holding just the clicked shape.
                if (!ctrlPressed)
                    ClearSelections(false);

                var selectionShape = AddShapeSelection(shp);
                selections.Add(selectionShape);
            }
            else
            {
                RemoveShapeSelection(shapeSelected);
                selections.Remove(shapeSelected);
            }

            OnMapSelectionChanged();

            // The repaint is marshalled to the viewer's UI thread with Invoke. The scratch layer
            // is unlocked before its extent is invalidated and redrawn, and any failure is shown
            // to the user instead of escaping the handler.
            _Viewer.Invoke((MethodInvoker)(() =>
            {
                try
                {
                    _SelectShapeScratchLayer.DRAROVELLayer.Unlock();
                    _Viewer.InvalidateExtent(_SelectShapeScratchLayer.Extent, false);

                    _Viewer.Update();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            }));
        }

        private void OnShapesCapturedByPolygon(Dictionary<DRAROVEL_LayerVector, List<DRAROVEL_Shape>> shapes, Extent extent)
        {
            // Without Ctrl a drag replaces the selection; with Ctrl the captured shapes are merged
            // in.
            if (!Control.ModifierKeys.HasFlag(Keys.Control))
            {
                ClearSelections(false);
            }

            AddShapeSelections(shapes);
            // Only the dragged extent is repainted, and Update forces the redraw before listeners
            // are notified.
            _Viewer.InvalidateExtent(extent, false);
            _Viewer.Update();
            OnMapSelectionChanged();
        }

        public event EventHandler MapSelectionChanged;
    }
}
