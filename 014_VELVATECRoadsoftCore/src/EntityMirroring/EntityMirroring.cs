/*
 * Adds a right-click panning mode to a map viewer and converts referenced points into point
 * references. RightClickScroll makes one manager per viewer, stores it in a static dictionary and
 * hooks mouse handlers that read that dictionary when each event fires. Pressing the right button
 * records an anchor point, moving starts a 50 ms timer, and each tick pans the map by the cursor's
 * offset from the anchor and redraws a marker at the anchor. Releasing the button or leaving the
 * viewer stops the timer. Disposing either the viewer or the manager runs one cleanup handler that
 * unhooks everything.
 */
namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    using DALRINOR.Common.Utils;
    using DALRINOR.Roadsoft.Shared.PCL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity.Infrastructure;
    using System.Drawing;
    using System.Windows.Forms;
    using LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX.WinForms;
    using VELVATEC.Roadsoft.Shared.OM;
    using VELVATEC.Tatuk;

    /// <summary>
    /// Toggleable features for the map viewer.
    /// </summary>
    public static class ViewerRightClickPanExtension
    {
        /// <summary>
        /// Dictionary to keep track of the DRAROVEL_ViewerWnds and their RightClickPanManager.
        /// </summary>
        private static readonly Dictionary<DRAROVEL_ViewerWnd, RightClickPanManager> _RightClickScroll = new Dictionary<DRAROVEL_ViewerWnd, RightClickPanManager>();

        /// <summary>
        /// Creates a <see cref="RightClickPanManager"/> initializes all the event handlers required for
        /// this behavior and attaches them to the viewer.
        /// </summary>
        /// <param name="viewer">The map viewer being affected.</param>
        /// <param name="image">The image.</param>
        /// <returns>An instance of the toggleable feature.</returns>
        /// <exception cref="RetryLimitExceededException">Mouse Wheel Zoom has already been initialized for this viewer.</exception>
        public static IToggleableFeature RightClickScroll(this DRAROVEL_ViewerWnd viewer, Image image)
        {
            // A second call for a viewer that already has a manager throws before any layer or
            // handler is created.
            if (_RightClickScroll.ContainsKey(viewer))
            {
                throw new RetryLimitExceededException("Mouse Wheel Zoom has already been initialized for this viewer.");
            }

            // This scratch layer holds only the anchor marker. The cleanup handler removes and
            // disposes it, so it does not stay on the map.
            var selectShapeScratchLayer = ScratchMapLayer.Create();
            selectShapeScratchLayer.AddLayerToViewer(viewer);

            MouseEventHandler mouseDown = (sender, args) =>
            {
                try
                {
                    // HasFlag also matches a press that includes the right button together with
                    // other buttons.
                    if (args.Button.HasFlag(MouseButtons.Right))
                    {
                        RightClickPanManager rcmp = null;
                        _RightClickScroll.TryGetValue(viewer, out rcmp);
                        // Setting the active flag and the anchor here does not start the timer.
                        // Panning starts on the first mouse move.
                        rcmp.IsScrollActive = true;
                        rcmp.StartPoint = args.Location;
                    }
                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };

            MouseEventHandler mouseUp = (sender, args) =>
            {
                try
                {
                    if (args.Button.HasFlag(MouseButtons.Right))
                    {
                        //Clear the Start Point
                        RightClickPanManager rcmp = null;
                        _RightClickScroll.TryGetValue(viewer, out rcmp);
                        if (rcmp.IsScrollActive)
                        {
                            rcmp.IsScrollActive = false;
                            rcmp.StartPoint = Point.Empty;
                            rcmp.Timer.Stop();
                            rcmp.RemoveStartShape();
                            // The anchor marker is removed first. InvalidateExtent then marks the
                            // viewer for redraw and Update repaints it at once, so the marker
                            // disappears as soon as the button is released.
                            viewer.InvalidateExtent(viewer.Extent);
                            viewer.Update();
                        }
                    }

                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };

            EventHandler mouseLeave = (sender, args) =>
            {
                try
                {
                    RightClickPanManager rcmp = null;
                    _RightClickScroll.TryGetValue(viewer, out rcmp);
                    // Leaving the viewer ends the drag in the same way as releasing the button,
                    // but does not force a repaint. Without this, the timer would keep panning
                    // while the cursor is outside the viewer.
                    if (rcmp.IsScrollActive == true)
                    {
                        rcmp.IsScrollActive = false;
                        rcmp.StartPoint = Point.Empty;
                        rcmp.Timer.Stop();
                        rcmp.RemoveStartShape();
                    }

                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };

            MouseEventHandler mouseMove = (sender, args) =>
            {
                try
                {
                    RightClickPanManager rcmp = null;
                    _RightClickScroll.TryGetValue(viewer, out rcmp);
                    if (rcmp.IsScrollActive == true)
                    {
                        // Only the current point is updated here. The timer keeps ticking with the
                        // last point even when the mouse stops, so the map keeps panning for as
                        // long as the cursor is away from the anchor.
                        rcmp.CurrentPoint = args.Location;
                        rcmp.Timer.Start();
                    }

                }
                catch (Exception e)
                {
                    CommonUtils.DisplayException(e);
                }
            };

            viewer.MouseDown += mouseDown;
            viewer.MouseUp += mouseUp;
            viewer.MouseLeave += mouseLeave;
            viewer.MouseMove += mouseMove;

            EventHandler disposed = null;
            // The handler is declared before it is assigned so it can unsubscribe itself from the
            // viewer. It is attached to both the viewer and the manager, so it can run twice. A
            // second run finds no dictionary entry and skips the layer steps through the
            // IsOnViewer and IsDisposed checks.
            disposed = (sender, args) =>
            {
                viewer.Disposed -= disposed;
                viewer.MouseDown -= mouseDown;
                viewer.MouseUp -= mouseUp;
                viewer.MouseLeave -= mouseLeave;
                viewer.MouseMove -= mouseMove;
                RightClickPanManager disposedRcmp = null;
                if (_RightClickScroll.TryGetValue(viewer, out disposedRcmp))
                {
                    disposedRcmp.Timer.Stop();
                    // The timer is disposed here and not in the manager's Dispose, which only
                    // raises Disposed.
                    disposedRcmp.Timer.Dispose();
                }
                _RightClickScroll.Remove(viewer);
                if (selectShapeScratchLayer.IsOnViewer)
                {
                    try
                    {
                        //this can throw error when the viewer is closed but map layers attempt to remove themselves
                        selectShapeScratchLayer.RemoveLayerFromMap();
                    }
                    catch (Exception)
                    {
                        //Not important
                    }
                }
                if (!selectShapeScratchLayer.IsDisposed)
                {
                    selectShapeScratchLayer.Dispose();
                }

            };

            // The manager is created after the handlers are built. This works because the handlers
            // read it from the dictionary only when an event fires.
            var scrollToggle = new RightClickPanManager(viewer, selectShapeScratchLayer, image);

            viewer.Disposed += disposed;
            scrollToggle.Disposed += disposed;
            _RightClickScroll.Add(viewer, scrollToggle);

            return scrollToggle;
        }

        /// <summary>
        /// Togglable feature to right click scroll.
        /// </summary>
        /// <seealso cref="VELVATEC.Roadsoft.Core.EntityMirroring.IToggleableFeature" />
        private class RightClickPanManager : IToggleableFeature
        {
            private readonly DRAROVEL_ViewerWnd _Viewer;
            private readonly ScratchMapLayer _ScratchLayer;
            /// <summary>
            /// -1 means no anchor marker is on the scratch layer. Any other value is the Uid of the
            /// shape that was added.
            /// </summary>
            private int StartShapeUID { get; set; } = -1;
            public RightClickPanManager(DRAROVEL_ViewerWnd viewer, ScratchMapLayer scratchLayer, Image image)
            {
                Image = image;
                _Viewer = viewer;
                _ScratchLayer = scratchLayer;
                Timer = new System.Windows.Forms.Timer();
                // The interval is 50 ms, so the pan runs about 20 times a second while a drag is
                // active.
                Timer.Interval = 50;
                Timer.Tick += Timer_Tick;
            }

            private void Timer_Tick(object sender, EventArgs e)
            {
                var diffX = 0.0;
                var diffY = 0.0;

                try
                {
                    var startX = StartPoint.X;
                    var startY = StartPoint.Y;
                    var currentX = CurrentPoint.X;
                    var currentY = CurrentPoint.Y;

                    // diffX and diffY end up as the signed offset from the anchor to the cursor.
                    // For example, anchor (100,100) and cursor (130,80) give diffX = 30 and diffY
                    // = -20, and a cursor on the anchor gives 0.
                    diffX = Math.Abs(currentX - startX) ;
                    diffY = Math.Abs(currentY - startY);

                    if (currentX - startX <= 0)
                    {
                        diffX = -diffX;
                    }

                    // Removing the marker and adding it again converts the anchor's screen point
                    // through the viewport as it now stands. After each pan the marker therefore
                    // stays at the same screen spot.
                    if (StartShapeUID != -1)
                    {
                        RemoveStartShape();
                    }

                    CreateStartShape();

                    if (currentY - startY <= 0)
                    {
                        diffY = -diffY;
                    }

                    // The viewport change is queued onto the viewer's thread and runs later than
                    // this tick. The offsets it uses are the locals captured from this tick.
                    _Viewer.BeginInvoke((MethodInvoker)(() =>
                    {
                        try
                        {

                            //Get the visible extent of the map
                            var visibleExtent = (Extent)_Viewer.VisibleExtent;

                            //Move the map position using MoveViewportEx
                            _Viewer.MoveViewportEx(ref diffX, ref diffY);

                            var newVisibleExtent = (Extent)_Viewer.VisibleExtent;

                            //Center the map based on this new extent
                            DRAROVEL_Point point = new DRAROVEL_Point(newVisibleExtent.Center.X, newVisibleExtent.Center.Y);
                            // The viewer is re-centred on the centre of the extent it reports
                            // after the move.
                            _Viewer.CenterPtg = point;

                            _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
                        }
                        catch (Exception ex)
                        {
                            CommonUtils.DisplayException(ex);
                        }
                    }));
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex);
                }
            }



            public bool IsScrollActive { get; set; } = false;

            public System.Drawing.Point StartPoint { get; set; }
            public System.Drawing.Point CurrentPoint { get; set; }
            public System.Windows.Forms.Timer Timer { get; }

            private void CreateStartShape()
            {
                // The marker is added only when none is recorded. Callers that want it redrawn
                // must call RemoveStartShape first.
                if (StartShapeUID == -1)
                {
                    var ptMap = _Viewer.ScreenToMap(StartPoint);
                    var layerVector = (DRAROVEL_LayerVector)_ScratchLayer.DRAROVELLayer;

                    var shape = new DRAROVEL_ShapePoint();
                    shape.AddPart();
                    shape.AddPoint(ptMap);
                    // AddShape's return value is the shape whose Uid is stored, so later removal
                    // uses the layer's own identifier.
                    shape = (DRAROVEL_ShapePoint)layerVector.AddShape(shape);
                    StartShapeUID = (int)shape.Uid;
                    _Viewer.InvalidateExtent(_Viewer.Extent);
                }
            }

            public void RemoveStartShape()
            {
                if (StartShapeUID != -1)
                {
                    var layerVector = (DRAROVEL_LayerVector)_ScratchLayer.DRAROVELLayer;
                    // The shape may no longer be on the layer. The identifier is reset either way,
                    // so the next CreateStartShape always adds a fresh marker.
                    if (layerVector.GetShape(StartShapeUID) != null)
                    {
                        _Viewer.InvalidateExtent(_Viewer.Extent);
                        layerVector.Delete(StartShapeUID);
                    }
                    StartShapeUID = -1;
                }
            }

            public void Dispose()
            {
                // Dispose only raises Disposed. The handler attached in RightClickScroll stops and
                // disposes the timer, unhooks the mouse handlers and removes the scratch layer.
                OnDisposed();
            }

            public event EventHandler Disposed;

            #region IToggleableFeature Properties

            public string Description
            {
                get { return "Right click the map and move the mouse to move in that direction."; }
            }

            public string Name
            {
                get { return "Right Click Pan"; }
            }

            public ToggleableFeatureCategory Category
            {
                get { return ToggleableFeatureCategory.Navigate; }
            }

            public Image Image { get; }

            #endregion

            protected virtual void OnDisposed()
            {
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Extensions for <see cref="ReferencedPoint"/> to bridge the gap in transition to <see cref="PointReference"/>
    /// </summary>
    public static class PointReferenceExtensions
    {

        /// <summary>
        /// Convert from a <see cref="ReferencedPoint"/> to a <see cref="PointReference"/>.
        /// </summary>
        /// <param name="refPoint">The reference point.</param>
        /// <param name="layerType">The layer type.</param>
        /// <param name="assetID">The asset identifier.</param>
        /// <param name="isGPSLocated">if set to <c>true</c> [is GPS located].</param>
        /// <param name="gpsLatitude">The GPS latitude.</param>
        /// <param name="gpsLongitude">The GPS longitude.</param>
        /// <param name="network">The network the the reference belongs to.</param>
        /// <returns></returns>
        public static PointReference ToPointReference(this ReferencedPoint refPoint, RoadsoftLayerType layerType, int assetID, bool isGPSLocated, double gpsLatitude, double gpsLongitude, RoadsoftNetwork network)
        {
            // The asset, GPS, layer-type and network fields come straight from the arguments, and
            // the layer type is stored as its integer value.
            PointReference lr = new PointReference
            {
                AssetID = assetID,
                IsGPSLocated = isGPSLocated,
                Latitude = gpsLatitude,
                Longitude = gpsLongitude,
                LayerTypeID = (int)layerType,
                Network = network
            };
            // If refPoint is null, the link, measure, side, corridor, point and reference-mile
            // fields keep the object's defaults. The result then carries only GPS and asset data.
            if (refPoint != null)
            {
                lr.LinkID = refPoint.FWSegID;
                // Milepoint and ReferenceMiles are cast to double, and Side is cast to short as
                // the offset position.
                lr.MeasurePoint = (double)refPoint.Milepoint;
                lr.OffsetPosition = (short)refPoint.Side;
                lr.CorridorID = refPoint.PR.PRNo;
                lr.PointID = refPoint.PtID;
                lr.RefMiles = (double)refPoint.ReferenceMiles;
            }

            return lr;
        }
    }
}
