using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Infrastructure;
using System.Drawing;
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
    /// Provides an extension helper class for adding the feature of double left click selection to a Viewer
    /// </summary>
    public static class ViewerDoubleClickSelectExtension
    {
        private class ViewerState : IToggleableFeature
        {
            public ViewerState(Image image)
            {
                Image = image;
            }

            /// <summary>
            /// This holds the last left mouse-down in Select mode. A double-click acts only when
            /// its location equals it, and the stored value is cleared once consumed.
            /// </summary>
            public MouseEventArgs MouseDown { get; set; }


            public void Dispose()
            {
                OnDisposed();
            }

            public event EventHandler Disposed;

            public string Description => "Double left click a shape to select it in the module.";
            public string Name => "Double Click Select";
            public ToggleableFeatureCategory Category => ToggleableFeatureCategory.Select;
            public Image Image { get; }

            protected virtual void OnDisposed() => Disposed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// One state per viewer, checked on entry so the feature cannot be attached twice. Entries
        /// are removed when the viewer or the feature is disposed.
        /// </summary>
        private static readonly Dictionary<DRAROVEL_ViewerWnd, ViewerState> _ViewerStates = new Dictionary<DRAROVEL_ViewerWnd, ViewerState>();

        private class MouseClickMemory
        {
            public MouseEventArgs MouseEvent { get; set; }

            public DRAROVEL_Shape ShapeFound { get; set; }

            public BuiltinMapLayer Layer { get; set; }
        }

        /// <summary>
        /// This is a single shared cache across all viewers. Repeated lookups for the same
        /// MouseEventArgs instance, such as from the double-click handlers of both features, reuse
        /// the result instead of searching again.
        /// </summary>
        private static readonly MouseClickMemory _MouseClick = new MouseClickMemory();

        /// <summary>
        /// Gets a value indicating whether the feature was already initialized
        /// and returns it for customization(such as calling <see cref="IToggleableFeature.TurnOn"/>/<see cref="IToggleableFeature.TurnOff"/> after.
        /// </summary>
        /// <param name="viewer">The currently active map control</param>
        /// <param name="layersToSearchShapesFrom">The layers that will be iterated to search a shape at the point of the mouse down event</param>
        /// <param name="onShapeClicked">The action to take after finding a shape at the double left click mouse position</param>
        /// <param name="image">The Feature image to display</param>
        /// <returns>The initialized toggleable feature</returns>
        public static IToggleableFeature DoubleClickModuleSelect(
            this DRAROVEL_ViewerWnd viewer,
            IEnumerable<BuiltinMapLayer> layersToSearchShapesFrom,
            Action<BuiltinMapLayer, DRAROVEL_Shape> onShapeClicked,
            Image image)
        {
            // A second registration for the same viewer is rejected. Note that the exception type
            // and message do not match this feature.
            if (_ViewerStates.ContainsKey(viewer))
                throw new RetryLimitExceededException("Drag Select has already been initialized for this viewer.");

            var state = new ViewerState(image);
            _ViewerStates.Add(viewer, state);

            viewer.MouseDoubleClick += ViewerOnMouseDoubleClick;

            viewer.MouseDown += ViewerOnMouseDown;

            EventHandler disposed = null;
            // The disposed handler detaches the mouse handlers and removes the _ViewerStates entry,
            // so the viewer can be registered again.
            disposed = (sender, args) =>
            {
                viewer.MouseDoubleClick -= ViewerOnMouseDoubleClick;
                viewer.MouseDown -= ViewerOnMouseDown;
                viewer.Disposed -= disposed;
                state.Disposed -= disposed;
                _ViewerStates.Remove(viewer);
            };

            viewer.Disposed += disposed;
            state.Disposed += disposed;

            return state;

            void ViewerOnMouseDoubleClick(object sender, MouseEventArgs e)
            {
                try
                {
                    if (viewer.Mode != DRAROVEL_ViewerMode.Select)
                        return;
                    if (e.Button != MouseButtons.Left)
                        return;

                    _ViewerStates.TryGetValue(viewer, out var state);
                    // A double-click whose position differs from the stored mouse-down is ignored,
                    // so a drag between the presses selects nothing.
                    if (state.MouseDown == null || state.MouseDown.Location != e.Location)
                        return;

                    state.MouseDown = null;
                    BuiltinMapLayer selLayer = null;
                    var shp = viewer.WasShapeWithinMouseClick(layersToSearchShapesFrom, e, out selLayer);
                    // The callback is posted through BeginInvoke, so it runs after the mouse event
                    // finishes. Its own exceptions are caught there, because the outer try has
                    // already exited by then.
                    if (shp != null)
                        viewer.BeginInvoke((MethodInvoker)(() =>
                        {
                            try
                            {
                                onShapeClicked(selLayer, shp);
                            }
                            catch (Exception ex)
                            {
                                ex.DisplayException();
                            }
                        }));
                }
                catch (Exception exc)
                {
                    exc.DisplayException();
                }
            }


            void ViewerOnMouseDown(object sender, MouseEventArgs e)
            {
                try
                {
                    if (viewer.Mode != DRAROVEL_ViewerMode.Select)
                        return;
                    if (e.Button != MouseButtons.Left)
                        return;

                    _ViewerStates.TryGetValue(viewer, out var state);
                    state.MouseDown = e;
                }
                catch (Exception exc)
                {
                    exc.DisplayException();
                }
            }



        }

        /// <summary>
        /// Gets the first shape found at the <paramref name="e"/>'s mouse down position from the <paramref name="layersToSearchShapesFrom"/>
        /// and the <paramref name="selLayer"/> in which it is found
        /// </summary>
        /// <param name="viewer">The currently active viewer</param>
        /// <param name="layersToSearchShapesFrom">The list of potential returnable layers</param>
        /// <param name="e">The mouse click event with the information of where the mouse down press is located</param>
        /// <param name="selLayer">The home layers of the shape that should be returned</param>
        /// <returns>The shape found at the mouse click point</returns>
        public static DRAROVEL_Shape WasShapeWithinMouseClick(this DRAROVEL_ViewerWnd viewer, IEnumerable<BuiltinMapLayer> layersToSearchShapesFrom, MouseEventArgs e, out BuiltinMapLayer selLayer)
        {
            // The cache key is the event object's reference, not its position, so a new event at
            // the same spot triggers a new search.
            if (_MouseClick.MouseEvent == e)
            {
                selLayer = _MouseClick.Layer;
                return _MouseClick.ShapeFound;
            }

            _MouseClick.MouseEvent = e;
            _MouseClick.ShapeFound = null;
            _MouseClick.Layer = null;

            var mousePos = viewer.ScreenToMap(new Point(e.X, e.Y));
            var z = viewer.Zoom;
            DRAROVEL_Shape shp = null;
            selLayer = null;

            // Point layers are searched first, then line layers, then polygon layers, so a point
            // overlapping a road or area wins. Layers of any other vector type are never searched.
            var pointMapLayers = layersToSearchShapesFrom.Where(bml => bml.VectorTypes == VectorType.Point);
            var lineMapLayers = layersToSearchShapesFrom.Where(bml => bml.VectorTypes == VectorType.Line);
            var polygonMapLayers = layersToSearchShapesFrom.Where(bml => bml.VectorTypes == VectorType.Polygon);
            var layers = new List<IEnumerable<BuiltinMapLayer>>();
            layers.Insert(0, pointMapLayers);
            layers.Insert(1, lineMapLayers);
            layers.Insert(2, polygonMapLayers);

            foreach (var layerx in layers)
            {
                foreach (var bml in layerx)
                {
                    var layer = (DRAROVEL_LayerVector) (MapLayer) bml;
                    // selLayer is assigned before Locate succeeds, so when nothing is found it
                    // holds the last layer searched while the returned shape is null.
                    selLayer = bml;
                    // The tolerance is 5 divided by the zoom, so it stays near 5 screen pixels in
                    // map units. For example, at a zoom of 2 the tolerance is 2.5 map units.
                    shp = layer.Locate(mousePos, 5 / z);
                    if (shp != null)
                        break;
                }

                if (shp != null)
                    break;
            }

            _MouseClick.Layer = selLayer;
            _MouseClick.ShapeFound = shp;
            return shp;
        }

    }
}
