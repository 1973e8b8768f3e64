/*
 * Zooms the map in or out at each mouse-wheel event. MouseWheelZoomInitialize records the viewer
 * in a static list, hooks MouseWheel, and returns a feature handle. Disposing that handle, or the
 * viewer itself, unhooks the handler and removes the viewer from the list, so the viewer can be
 * initialized again.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class ViewerMouseWheelZoomExtension
    {
        /// <summary>
        /// Feature handle returned to the caller. Apart from its descriptive properties, it only
        /// raises Disposed, which runs the cleanup set up in MouseWheelZoomInitialize.
        /// </summary>
        private class ToggleFeature : IToggleableFeature
        {
            #region CTOR
            public ToggleFeature(System.Drawing.Image image)
            {
                Image = image;
            }
            #endregion CTOR

            #region IDisposable Implementation
            public event EventHandler Disposed;
            public void Dispose()
            {
                OnDisposed();
            }
            #endregion IDisposable Implementation

            #region IToggleable Implementation
            public string Description { get { return "When the mouse wheel is initiated it will cause the map to zoom in and out."; } }

            public string Name { get { return "Mouse Wheel Zoom"; } }

            public ToggleableFeatureCategory Category { get { return ToggleableFeatureCategory.Navigate; } }

            public System.Drawing.Image Image { get; }
            #endregion IToggleable Implementation

            protected virtual void OnDisposed()
            {
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Viewers that have the wheel handler attached; initializing a viewer that is already
        /// listed throws.
        /// </summary>
        private static readonly List<DRAROVEL_ViewerWnd> _MouseWheelInitialized = new List<DRAROVEL_ViewerWnd>();

        public static IToggleableFeature MouseWheelZoomInitialize(this DRAROVEL_ViewerWnd viewer, System.Drawing.Image image)
        {
            if (_MouseWheelInitialized.Contains(viewer))
                throw new RetryLimitExceededException("Mouse Wheel Zoome has already been initialized for this viewer.");

            MouseEventHandler onMouseWheel = (s, e) =>
            {
                try
                {
                    // An empty viewer has nothing to zoom, so the event is ignored.
                    if (viewer.IsEmpty)
                        return;

                    // A negative Delta (wheel toward the user) gives 0.8, and any other value,
                    // including zero, gives 1.25. The two factors are reciprocals, since 0.8 ×
                    // 1.25 = 1, so one notch each way returns to the starting scale.
                    var zoomScale = e.Delta < 0 ? 0.8 : 1.25;

                    viewer.ZoomBy(zoomScale, e.X, e.Y);
                }
                catch (Exception ex)
                {
                    //we don't want to bother the user to crash or something if a simple mist step is performed by this simple of functionality
                    //so we will send this exception into the abyss.
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") responding to Map MouseWheel: " + ex.ToHumanReadableString());
                }
            };
            viewer.MouseWheel += onMouseWheel;

            EventHandler disposed = null;
            // This runs on either the viewer's or the feature's Disposed event. Removing a handler
            // or list item that is already gone has no effect, so a second run changes nothing.
            disposed = (sender, args) =>
            {
                viewer.Disposed -= disposed;
                viewer.MouseWheel -= onMouseWheel;

                _MouseWheelInitialized.Remove(viewer);
            };
            viewer.Disposed += disposed;

            // The viewer is recorded only after its handler is attached.
            _MouseWheelInitialized.Add(viewer);

            var feature = new ToggleFeature(image);
            feature.Disposed += disposed;
            return feature;
        }

    }
}
