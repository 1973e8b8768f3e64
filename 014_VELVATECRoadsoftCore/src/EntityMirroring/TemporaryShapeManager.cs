using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Provides helper methods to create a polygon, polyline, or point as a new temporary shape
    /// </summary>
    public static class ViewerScratchShapeManagerExtension
    {
        /// <summary>
        /// One manager per viewer. Entries are removed when the viewer or its manager is disposed;
        /// a second TemporaryShapeHelper call for a viewer that is still registered throws from
        /// Dictionary.Add.
        /// </summary>
        private static readonly Dictionary<DRAROVEL_ViewerWnd, TemporaryShapeManager> _Viewers = new Dictionary<DRAROVEL_ViewerWnd, TemporaryShapeManager>();

        /// <summary>
        /// Adds a new <see cref="DRAROVEL_ShapePoint"/> to the <paramref name="layer"/>
        /// </summary>
        /// <param name="layer">The layer the shape should be added to</param>
        /// <param name="viewer">The viewer used to project the Mouse Point</param>
        /// <param name="mouseArgs">The position of the new shape</param>
        /// <returns>The shape that was added to the <paramref name="layer"/></returns>
        public static DRAROVEL_Shape AddPointAsShape(this ScratchMapLayer layer, IGIS_Viewer viewer, MouseEventArgs mouseArgs)
        {
            // Screen pixels are converted to map coordinates before the point is stored, so the
            // scratch shape keeps its map position when the view pans or zooms.
            var mapPoint = viewer.ScreenToMap(mouseArgs.Location);
            var shape = new DRAROVEL_ShapePoint();
            // A part must exist before AddPoint, because points are appended to the current part.
            shape.AddPart();
            shape.AddPoint(mapPoint);
            return ((DRAROVEL_LayerVector)layer.DRAROVELLayer).AddShape(shape);
        }

        /// <summary>
        /// Adds a new <see cref="DRAROVEL_ShapePoint"/> to the <paramref name="layer"/>
        /// </summary>
        /// <param name="layer">The layer the shape should be added to</param>
        /// <param name="viewer">The viewer used to project the Mouse Point</param>
        /// <param name="loc">The location of the new shape</param>
        /// <returns>The shape that was added to the <paramref name="layer"/></returns>
        public static DRAROVEL_Shape AddPointAsShape(this ScratchMapLayer layer, IGIS_Viewer viewer, DRAROVEL_Point loc)
        {
            var shape = new DRAROVEL_ShapePoint();
            shape.AddPart();
            shape.AddPoint(loc);
            return ((DRAROVEL_LayerVector)layer.DRAROVELLayer).AddShape(shape);
        }

        /// <summary>
        /// Turns a map control and scratch map layer into a new temporary shape ITemporaryLineNotifier instance
        /// </summary>
        /// <param name="viewer">The control to turn into a new temporary shape</param>
        /// <param name="layersOnMinimap">The list of layers that appear on the minimap</param>
        /// <param name="tempShapeImage">The image that indicates the active feature</param>
        /// <returns>An active ITemporaryLineNotifier instance</returns>
        /// <exception cref="Exception">A viewer object can only be added as temporary once</exception>
        public static ITemporaryEditLayerNotifier TemporaryShapeHelper(
            this DRAROVEL_ViewerWnd viewer,
            List<BuiltinMapLayer> layersOnMinimap,
            Image tempShapeImage)
        {
            // A fresh scratch layer is added to the viewer for each call; it is disposed later by
            // the shared disposed handler.
            var mapLayer = ScratchMapLayer.Create();
            mapLayer.AddLayerToViewer(viewer);

            var manager = new TemporaryShapeManager(mapLayer, tempShapeImage);
            manager.ClearScratchLayerRequested += ((sender, args) =>
            {
                ClearScratchLayer(manager);
            });

            // Registration must come before the mouse handlers are attached, because they look the
            // manager up in _Viewers and would dereference null if it were missing.
            _Viewers.Add(viewer, manager);

            // The handler is declared first and assigned afterwards so it can unsubscribe itself.
            // It runs on whichever of the viewer or the manager is disposed first, and the
            // IsDisposed check keeps the layer from being disposed twice.
            EventHandler disposed = null;
            disposed = (sender, args) =>
            {
                viewer.Disposed -= disposed;
                manager.Disposed -= disposed;
                _Viewers.Remove(viewer);
                viewer.MouseDoubleClick -= ViewerOnMouseDoubleClick;
                viewer.MouseClick -= ViewerOnMouseClick;
                if (!mapLayer.IsDisposed)
                    mapLayer.Dispose();
            };

            viewer.Disposed += disposed;
            viewer.MouseDoubleClick += ViewerOnMouseDoubleClick;
            viewer.MouseClick += ViewerOnMouseClick;
            manager.Disposed += disposed;

            return manager;

            void ViewerOnMouseDoubleClick(object sender, MouseEventArgs e)
            {
                try
                {
                    if (e.Button != MouseButtons.Left) return;

                    if (viewer.Mode != DRAROVEL_ViewerMode.Select) return;

                    // A double-click on an existing shape is left to the selection feature, so a
                    // new temporary shape starts only on empty map space.
                    var clickedShape = viewer.WasShapeWithinMouseClick(layersOnMinimap, e, out _);
                    if (clickedShape != null)
                        return;

                    _Viewers.TryGetValue(viewer, out var currManager);

                    // Starting a new shape while one is in progress first removes the earlier
                    // points, so the scratch layer always holds the points of just one shape.
                    if (currManager.IsInEdit)
                        ClearScratchLayer(currManager);

                    currManager.IsInEdit = true;

                    mapLayer.AddPointAsShape(viewer, e);
                    viewer.InvalidateExtent(viewer.Extent);
                    manager.ExecuteShapeAdded();
                }
                catch (Exception exc)
                {
                    exc.DisplayException();
                }
            }

            void ClearScratchLayer(TemporaryShapeManager currManager)
            {
                // Shapes are collected from the layer's full extent before any are deleted.
                // Deletion is by Uid on the underlying vector layer.
                foreach (var shape in currManager.ScratchMap.GetShapes(mapLayer.Extent))
                    ((DRAROVEL_LayerVector)mapLayer.DRAROVELLayer).Delete(shape.Uid);
            }

            void ClearMap()
            {
                ClearScratchLayer(manager);
                viewer.InvalidateExtent(viewer.Extent);
                manager.IsInEdit = false;

                // The removed notification is raised after the layer is emptied and the edit is
                // ended, so handlers that read PointCount see 0.
                manager.ExecuteShapeRemoved();
            }

            void ViewerOnMouseClick(object sender, MouseEventArgs e)
            {
                try
                {
                    _Viewers.TryGetValue(viewer, out var currManager);

                    //NOTE: This is the earliest attempt to check for a right click
                    //      MouseDoubleClick is invoked only after MouseDown
                    //      Thus we can recognize that a double right click shouldn't
                    //      invoke anything because it means the 'Clear' button was clicked

                    if (e.Button == MouseButtons.Right)
                    {
                        ClearMap();
                        return;
                    }

                    // Single left clicks add points only after a double-click has started an edit.
                    // The double-click's own clicks also arrive here, so a point may be added by
                    // both handlers.
                    if (e.Button != MouseButtons.Left || !currManager.IsInEdit)
                        return;

                    mapLayer.AddPointAsShape(viewer, e);
                    viewer.InvalidateExtent(currManager.ScratchMap.Extent);
                    manager.ExecuteShapeAdded();
                }
                catch (Exception exc)
                {
                    exc.DisplayException();
                }
            }
        }

        private sealed class TemporaryShapeManager : ITemporaryEditLayerNotifier, IToggleableFeature
        {
            public TemporaryShapeManager(
                ScratchMapLayer mapLayer,
                Image tempShapeImage)
            {
                ScratchMap = mapLayer;
                Image = tempShapeImage;
            }

            public event EventHandler ClearScratchLayerRequested;

            public event EventHandler PointCountChanged;

            public event EventHandler ShapeAdded;

            public event EventHandler ShapeRemoved;

            /// <summary>
            /// PointCount is the number of shapes on the scratch layer, because each click adds a
            /// separate one-point shape.
            /// </summary>
            public int PointCount => ScratchMap.GetShapes(ScratchMap.Extent).Count;

            /// <summary>
            /// This uses the first scratch shape and throws InvalidOperationException when the
            /// layer is empty. A copy is returned so later clearing does not affect the caller's
            /// shape.
            /// </summary>
            public DRAROVEL_Shape PointsAsPoint() => ScratchMap.GetShapes(ScratchMap.Extent).First().CreateCopy();

            public DRAROVEL_Shape PointsAsLine()
            {
                var shapes = ScratchMap.GetShapes(ScratchMap.Extent);
                // One point or none is rejected. For example, 2 points give one segment.
                if (shapes.Count <= 1)
                    throw new InvalidDataException("A line must have at least two points.");

                // A template shape is created by the layer and then copied, so the returned arc is
                // detached from the scratch layer. Its vertices follow the order in which the
                // layer returns its shapes.
                var shape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)ScratchMap.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Arc).CreateCopy();
                shape.AddPart();
                foreach (var c in shapes)
                    shape.AddPoint(c.GetFirstPoint());

                return shape;
            }

            public DRAROVEL_Shape PointsAsPolygon()
            {
                var shapes = ScratchMap.GetShapes(ScratchMap.Extent);
                // At least 3 points are needed to enclose an area; 3 points give a triangle.
                if (shapes.Count <= 2)
                    throw new InvalidDataException("A polygon must have at least three points.");

                var shape = (DRAROVEL_ShapePolygon)((DRAROVEL_LayerVector)ScratchMap.DRAROVELLayer).CreateShape(DRAROVEL_ShapeType.Polygon).CreateCopy();
                shape.AddPart();
                foreach (var c in shapes)
                    shape.AddPoint(c.GetFirstPoint());

                return shape;
            }

            /// <summary>
            /// Clearing is done by the subscriber set in TemporaryShapeHelper, which deletes the
            /// shapes. It raises no ShapeRemoved or PointCountChanged.
            /// </summary>
            public void ClearScratchLayer() => OnClearScratchLayerRequested();

            public ScratchMapLayer ScratchMap { get; }

            private void OnShapeAdded() => ShapeAdded?.Invoke(this, EventArgs.Empty);

            private void OnShapeRemoved() => ShapeRemoved?.Invoke(this, EventArgs.Empty);

            public void ExecuteShapeRemoved()
            {
                OnShapeRemoved();
                OnPointCountChanged();
            }

            public void ExecuteShapeAdded()
            {
                OnShapeAdded();
                OnPointCountChanged();
            }

            public bool IsInEdit { get; set; }

            private void OnPointCountChanged() => PointCountChanged?.Invoke(this, EventArgs.Empty);

            private void OnClearScratchLayerRequested()
            {
                ClearScratchLayerRequested?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// Dispose only raises Disposed; the subscribed handler detaches the mouse handlers and
            /// disposes the scratch layer.
            /// </summary>
            public void Dispose() => OnDisposed();

            public event EventHandler Disposed;

            public string Description =>
                "Creates a new temporary shape where the map is double clicked. "
                + "After entering the new shape mode, single left click will add more points changing the shape. "
                + "To add the shape to a module click the corresponding button in the map tool bar. "
                + "Right click to clear all points.";

            public string Name => "Add Temporary Shape By Left Double Click";

            public ToggleableFeatureCategory Category => ToggleableFeatureCategory.Add;

            public Image Image { get; }

            private void OnDisposed() => Disposed?.Invoke(this, EventArgs.Empty);
        }
    }
}
