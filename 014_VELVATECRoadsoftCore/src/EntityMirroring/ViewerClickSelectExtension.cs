/*
 * Lets a left click in select mode pick a shape from a set of vector layers and hand it to a
 * caller callback. ClickSelect stores per-viewer state in a static dictionary. It hooks MouseDown
 * to remember where the press happened, and hooks MouseClick to search only when the release lands
 * on that same point. The layer search runs on a thread-pool task, and the result or any error is
 * sent back to the viewer's UI thread with BeginInvoke. Disposing either the viewer or the
 * returned feature unhooks both handlers and removes the dictionary entry, so ClickSelect can be
 * called again for that viewer.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Windows.Forms;
using System.Windows;
using DALRINOR.Common.Utils;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class ViewerClickSelectExtension
    {

        /// <summary>
        /// Per-viewer state that also serves as the IToggleableFeature returned to the caller;
        /// disposing it raises Disposed, which ClickSelect's cleanup handler listens to.
        /// </summary>
        private class ViewerState : IToggleableFeature
        {
            #region CTOR
            public ViewerState(System.Drawing.Image image)
            {
                Image = image;
            }
            #endregion CTOR

            #region Properties
            /// <summary>
            /// Set by the MouseDown handler and cleared once a click is accepted, so each press can
            /// start at most one search.
            /// </summary>
            public MouseEventArgs MouseDown { get; set; }
            #endregion Properties

            #region Methods
            #region IDisposable Implementation
            public void Dispose()
            {
                OnDisposed();
            }

            public event EventHandler Disposed;
            #endregion IDisposable Implementation

            protected virtual void OnDisposed()
            {
                Disposed?.Invoke(this, EventArgs.Empty);
            }
            #endregion Methods

            #region IToggleableFeature Implementation
            public string Description
            {
                get { return "Click close enough to an individual shape to select it. If CTRL is pressed previous selections will be kept, otherwise selections are cleared prior to selecting the clicked shape."; }
            }

            public string Name
            {
                get { return "Click Select"; }
            }

            public ToggleableFeatureCategory Category
            {
                get { return ToggleableFeatureCategory.Select; }
            }

            public System.Drawing.Image Image { get; }
            #endregion IToggleableFeature Implementation
        }

        /// <summary>
        /// Holds one entry per viewer with ClickSelect active; an existing entry blocks a second
        /// registration until the cleanup handler removes it.
        /// </summary>
        private static readonly Dictionary<DRAROVEL_ViewerWnd, ViewerState> _ViewerStates = new Dictionary<DRAROVEL_ViewerWnd, ViewerState>();


        /// <summary>
        /// Throws if the viewer already has an entry. onShapeClicked receives the found layer and
        /// shape on the viewer's UI thread and is not called when no shape is within range.
        /// </summary>
        public static IToggleableFeature ClickSelect(this DRAROVEL_ViewerWnd viewer, IEnumerable<DRAROVEL_LayerVector> layersToSearchShapesFrom, Action<DRAROVEL_LayerVector, DRAROVEL_Shape> onShapeClicked, System.Drawing.Image image)
        {
            if (_ViewerStates.ContainsKey(viewer))
                throw new RetryLimitExceededException("Drag Select has already been initialized for this viewer.");

            var curState = new ViewerState(image);
            _ViewerStates.Add(viewer, curState);
            MouseEventHandler onMouseClick = (s, e) =>
            {
                try
                {
                    if (viewer.Mode != DRAROVEL_ViewerMode.Select)
                        return;

                    if (e.Button != MouseButtons.Left)
                        return;

                    ViewerState vState;
                    _ViewerStates.TryGetValue(viewer, out vState);

                    //only proceed if MouseDown was registered
                    if (vState.MouseDown == null || vState.MouseDown.Location != e.Location)
                        return;
                    // Because the stored press is cleared here, a second MouseClick without a new
                    // MouseDown is ignored.
                    vState.MouseDown = null;

                    // The map point and zoom are read here on the UI thread, so the background
                    // task only uses values captured at click time.
                    var mapPoint = viewer.ScreenToMap(new System.Drawing.Point(e.X, e.Y));
                    var viewerZoom = viewer.Zoom;

                    System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            DRAROVEL_Shape shp = null;
                            DRAROVEL_LayerVector layer = null;

                            // Polygon layers go to the front, except the very first layer, which
                            // stays put because nothing is inserted while the list is empty. For
                            // example [A line, B polygon, C line, D polygon] becomes [B, A], then
                            // [B, A, C], then [D, B, A, C].
                            var orderedLayers = new List<DRAROVEL_LayerVector>();
                            foreach (var l in layersToSearchShapesFrom)
                            {  
                                if (l.DefaultShapeType == DRAROVEL_ShapeType.Polygon && orderedLayers.Count > 0)
                                    orderedLayers.Insert(0, l);
                                else
                                    orderedLayers.Add(l);
                            }
                            // The captured parameter is overwritten, so the next click reorders
                            // this reordered list instead of the caller's original sequence.
                            layersToSearchShapesFrom = orderedLayers;

                            foreach (DRAROVEL_LayerVector curLayer in layersToSearchShapesFrom)
                            {
                                layer = curLayer;
                            // The search radius is 5 divided by the viewer zoom, so at zoom 2 it
                            // is 2.5 map units. The first layer in the order that returns a shape
                            // wins, and later layers are not searched.
                            shp = layer.Locate(mapPoint, 5f/viewerZoom);
                            if (shp != null)
                                break;
                        }

                            if (shp != null)
                            {
                                // BeginInvoke queues the callback on the thread that owns the
                                // viewer control, as WinForms requires for UI work. Errors from
                                // the callback are shown there instead of being lost on the task.
                                viewer.BeginInvoke((MethodInvoker)(() =>
                                {
                                    try
                                    {
                                        onShapeClicked(layer, shp);
                                    }
                                    catch (Exception e2)
                                    {
                                        e2.DisplayException();
                                    }
                                }));
                            }
                        }
                        catch (Exception ex)
                        {
                            viewer.BeginInvoke((MethodInvoker)(() => { ex.DisplayException(); }));
                        }
                    });
                }
                catch (Exception ex)
                {
                    ex.DisplayException();
                }
            };
            viewer.MouseClick += onMouseClick;

            MouseEventHandler onMouseDown = (s, e) =>
            {
                try
                {
                    if (viewer.Mode != DRAROVEL_ViewerMode.Select)
                        return;

                    if (e.Button != MouseButtons.Left)
                        return;
                    ViewerState vState;
                    _ViewerStates.TryGetValue(viewer, out vState);

                    vState.MouseDown = e; //only select if no movement has occured
                }
                catch (Exception ex)
                {
                    ex.DisplayException();
                }
            };
            viewer.MouseDown += onMouseDown;


            // A single handler serves both the viewer's and the feature's Disposed events and
            // detaches itself from both, so whichever fires first does the whole cleanup.
            EventHandler disposed = null;
            disposed = (sender, args) =>
            {
                viewer.MouseClick -= onMouseClick;
                viewer.MouseDown -= onMouseDown;
                viewer.Disposed -= disposed;
                curState.Disposed -= disposed;
                _ViewerStates.Remove(viewer);
            };

            viewer.Disposed += disposed;
            curState.Disposed += disposed;

            return curState;
        }
    }
}
