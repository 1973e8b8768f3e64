/*
 * Draws a rubber-band rectangle on a temporary scratch layer while the left button is dragged in
 * select mode, then collects the shapes it covers and passes them to a caller-supplied selector.
 * DragSelect creates the scratch layer and a DragSelectState and stores that state in a static
 * per-viewer dictionary. It wires mouse handlers that share the state: MouseDown records the
 * start, MouseMove redraws the rectangle, MouseClick tells a plain click from a drag,
 * MouseDoubleClick marks a cancel, and MouseUp runs LoadShapesWithinBounds and the selector.
 * Disposing the viewer or the returned settings unhooks the handlers, disposes the scratch layer
 * and frees the viewer for another DragSelect call.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Windows.Forms;
using System.Windows;
using DALRINOR.Common.Utils;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public static class ViewerDragSelectExtension
    {
        /// <summary>
        /// Appearance options for the drag rectangle, returned to the caller as the feature handle;
        /// disposing it triggers the cleanup in DragSelect.
        /// </summary>
        public class DragSelectSettings : IToggleableFeature
        {
            public DragSelectSettings(System.Drawing.Image image)
            {
                OutlineStyle = DRAROVEL_PenStyle.Dash;
                OutlinePattern = DRAROVEL_BrushStyle.Solid;
                OutlineWidth = -4;
                Color = System.Drawing.Color.YellowGreen;
                OutlineColor = System.Drawing.Color.Aquamarine;
                Image = image;
                // Transparency is copied onto the scratch layer at setup and again on every drag
                // move, so a change made after setup takes effect on the next drag.
                Transparency = 25;
            }

            public int Transparency { get; set; }

            public System.Drawing.Color OutlineColor { get; set; }

            public int OutlineWidth { get; set; }

            public System.Drawing.Color Color { get; set; }

            public DRAROVEL_BrushStyle OutlinePattern { get; set; }

            public DRAROVEL_PenStyle OutlineStyle { get; set; }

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

            #region IToggleableFeature Implementation
            public string Description { get { return "Left click the map and move the mouse over shapes to select shapes within the visible boundary."; } }

            public string Name { get { return "Drag Select"; } }

            public ToggleableFeatureCategory Category { get { return ToggleableFeatureCategory.Select; } }

            public System.Drawing.Image Image { get; }
            #endregion IToggleableFeature Implementation
        }


        /// <summary>
        /// Puts two map points into a Rect with non-negative Width and Height, which
        /// System.Windows.Rect requires. For p1 (10, 5) and p2 (4, 8) the result is X 4, Width 6, Y
        /// 5, Height 3, whichever point was the drag start.
        /// </summary>
        private static Rect ConvertMouseArgsTo(DRAROVEL_Point p1, DRAROVEL_Point p2)
        {
            var rect = new Rect();
            if (p1.X < p2.X)
            {
                rect.X = p1.X;
                rect.Width = p2.X - p1.X;
            }
            else
            {
                rect.X = p2.X;
                rect.Width = p1.X - p2.X;
            }

            if (p1.Y < p2.Y)
            {
                rect.Y = p1.Y;
                rect.Height = p2.Y - p1.Y;
            }
            else
            {
                rect.Y = p2.Y;
                rect.Height = p1.Y - p2.Y;
            }
            return rect;
        }


        /// <summary>
        /// In a Rect, Left and Top are the smaller X and Y and Right and Bottom the larger ones, so
        /// the example above gives 4, 5, 10, 8 in that order.
        /// </summary>
        private static Extent BuildExtent(DRAROVEL_Point mouseStart, DRAROVEL_Point mouseStop)
        {
            var worldRect = ConvertMouseArgsTo(mouseStart, mouseStop);
            var worldExtent = new DRAROVEL_Extent(worldRect.Left, worldRect.Top, worldRect.Right, worldRect.Bottom);

            return Extent.Create(worldExtent);
        }

        /// <summary>
        /// Mutable drag state shared by all handlers of one viewer; each handler reads and updates
        /// it in the order WinForms raises the mouse events.
        /// </summary>
        private class DragSelectState
        {
            public DragSelectState(ViewerDragSelectExtension.DragSelectSettings settings, ScratchMapLayer scratchLayer)
            {
                Settings = settings;
                ScratchLayer = scratchLayer;
            }

            public ViewerDragSelectExtension.DragSelectSettings Settings { get; }

            public ScratchMapLayer ScratchLayer { get; }

            public bool MouseIsDown { get; set; }
            public bool MouseMovedWhileDown { get; set; }
            /// <summary>
            /// Set by MouseClick when a press ends without movement; MouseUp then skips the
            /// selection.
            /// </summary>
            public bool MouseClickHandled { get; set; }

            public DRAROVEL_Point MouseDownMapPoint { get; set; }
            public MouseEventArgs MouseDownArgs { get; set; }

            /// <summary>
            /// The rectangle currently on the scratch layer, kept so its Uid can be deleted before
            /// the next one is drawn.
            /// </summary>
            public DRAROVEL_ShapePolygon CurrentSelectionNetPolygon { get; set; }

            /// <summary>
            /// Set by MouseDoubleClick and cleared by any mouse move or by the MouseUp that uses
            /// it.
            /// </summary>
            public bool WasDoubleClicked { get; set; }
        }
        
        
        private static readonly Dictionary<DRAROVEL_ViewerWnd, DragSelectState> _ViewerStates =
        new Dictionary<DRAROVEL_ViewerWnd, DragSelectState>();

        /// <summary>
        /// Returns one entry per searched layer, with an empty list where nothing matched. The
        /// lists hold copies made by CreateCopy, not the layer's own shape objects.
        /// </summary>
        private static Dictionary<DRAROVEL_LayerVector, List<DRAROVEL_Shape>> LoadShapesWithinBounds(DragSelectState curState,
            DRAROVEL_ViewerWnd viewer, IEnumerable<DRAROVEL_LayerVector> layers, DRAROVEL_Point mouseStart, DRAROVEL_Point mouseStop)
        {
            var fullShapes = new Dictionary<DRAROVEL_LayerVector, List<DRAROVEL_Shape>>();
            
            var windowExtent = BuildExtent(mouseStart, mouseStop);

            foreach (var curLayer in layers)
            {
                var fullList = new List<DRAROVEL_Shape>();
                fullShapes.Add(curLayer, fullList);

                // The window is converted from the viewer coordinate system to the searched layer's
                // before looping the layer.
                var convertedExtent = (Extent)curLayer.CS.ExtentFromCS(viewer.CS, windowExtent);
                foreach (DRAROVEL_Shape shape in curLayer.Loop(convertedExtent))
                {
                    // A shape must have its centroid inside the window before the overlap test is
                    // tried.
                    if (!shape.IsInsideExtent(convertedExtent, DRAROVEL_InsideType.Centroid))
                        continue;

                    // The first term is the overlap area of the shape's extent and the window,
                    // divided by the area of the shape's extent. Both differences are negative
                    // when the boxes overlap, so their product is positive. For a shape extent of
                    // 0..10 by 0..10 and a window of 5..20 by 0..20 this gives (5 - 10) * (0 - 10)
                    // / (10 * 10) = 0.5, which is above 0.25, so the shape is kept. Extents with
                    // zero width or height, and all polygons, pass without the overlap test.
                    if ((Math.Max(shape.Extent.XMin, convertedExtent.XMin) - Math.Min(shape.Extent.XMax, convertedExtent.XMax)) * (Math.Max(shape.Extent.YMin, convertedExtent.YMin) - Math.Min(shape.Extent.YMax, convertedExtent.YMax)) / (Math.Abs(shape.Extent.XMax - shape.Extent.XMin) * Math.Abs(shape.Extent.YMax - shape.Extent.YMin)) > .25f
                        || shape.Extent.XMax == shape.Extent.XMin || shape.Extent.YMax == shape.Extent.YMin
                        || shape.ShapeType == DRAROVEL_ShapeType.Polygon)
                    {
                        fullList.Add(shape.CreateCopy());
                    }
                }
            }
            return fullShapes;
        }

        /// <summary>
        /// Throws if the viewer already has a drag state. When a drag ends, the selector receives
        /// the per-layer shape lists and the scratch layer's extent, on the UI thread inside the
        /// MouseUp handler.
        /// </summary>
        public static ViewerDragSelectExtension.DragSelectSettings DragSelect(this DRAROVEL_ViewerWnd viewer, IEnumerable<DRAROVEL_LayerVector> layersToSearchShapesFrom, Action<Dictionary<DRAROVEL_LayerVector, List<DRAROVEL_Shape>>, Extent> nettedShapesSelector, System.Drawing.Image image)
        {
            if (_ViewerStates.ContainsKey(viewer))
                    throw new RetryLimitExceededException("Drag Select has already been initialized for this viewer.");

            var settings = new DragSelectSettings(image);
            var scratchLayer = ScratchMapLayer.Create(isTemporaryLayer: true);
            scratchLayer.DRAROVELLayer.Transparency = settings.Transparency;
            // The scratch layer takes the viewer's EPSG code, so a rectangle built from viewer map
            // points lines up with the map.
            scratchLayer.DRAROVELLayer.SetCSByEPSG(viewer.CS.EPSG);
            
            
            scratchLayer.AddLayerToViewer(viewer);

            var curState = new DragSelectState(settings, scratchLayer);

            _ViewerStates.Add(viewer,curState);
            Dictionary<DRAROVEL_LayerVector, List<DRAROVEL_Shape>> fullShapes = new Dictionary<DRAROVEL_LayerVector, List<DRAROVEL_Shape>>();

            MouseEventHandler onMouseDown = null, onMouseUp = null, onMouseMove = null, onMouseClick = null, onMouseDoubleClick = null;
            EventHandler onMouseLeave = null;
            EventHandler disposed = null;
            // The IsDisposed check means that if this runs again, for example once for the viewer
            // and once for the settings, the scratch layer is not disposed a second time.
            disposed = (sender, args) =>
            {
                viewer.MouseDown -= onMouseDown;
                viewer.MouseUp -= onMouseUp;
                viewer.MouseMove -= onMouseMove;
                viewer.MouseLeave -= onMouseLeave;
                viewer.MouseClick -= onMouseClick;
                viewer.MouseDoubleClick -= onMouseDoubleClick;
                viewer.Disposed -= disposed;
                if (!curState.ScratchLayer.IsDisposed)
                    curState.ScratchLayer.Dispose();
                _ViewerStates.Remove(viewer);
            };
            
            viewer.Disposed += disposed;

            onMouseLeave = (s, e) =>
            {
                try
                {
                    // Clearing the flag on leave stops MouseMove from drawing if the button was
                    // released outside the viewer and the pointer comes back.
                    curState.MouseIsDown = false;
                }
                catch (Exception e2)
                {
                    e2.DisplayException();
                }
            };
            viewer.MouseLeave += onMouseLeave;

            onMouseDown = (s, e) =>
            {
                try
                {
                    if (!e.Button.HasFlag(MouseButtons.Left))
                        return;
                if (viewer.Mode != DRAROVEL_ViewerMode.Select)
                    return;

                System.Diagnostics.Trace.WriteLine("MouseDown");
                // Each press starts a new gesture, so the movement and click flags are reset
                // before the start point is stored.
                curState.MouseMovedWhileDown = false;
                curState.MouseClickHandled = false;
                curState.MouseDownMapPoint = viewer.ScreenToMap(e.Location);
                curState.MouseDownArgs = e;
                curState.MouseIsDown = true;
            }
            catch (Exception e2)
            {
                e2.DisplayException();
            }
            };
            viewer.MouseDown += onMouseDown;

            onMouseMove = (s, e) =>
            {
                try
                {
                    //do not clear selection immediately in the case that the user wants to double-click to reset.
                    curState.WasDoubleClicked = false;

                if (viewer.Mode != DRAROVEL_ViewerMode.Select)
                    return;

                if (!curState.MouseIsDown)
                    return;

                // A move event at the press location does not count as a drag, so a plain click
                // leaves MouseMovedWhileDown false.
                if (e.Location == curState.MouseDownArgs.Location)
                    return;

                curState.MouseMovedWhileDown = true;
                // Only one rectangle is kept on the scratch layer; the previous one is deleted by
                // Uid before the new one is added.
                if (curState.CurrentSelectionNetPolygon != null)
                {
                    curState.ScratchLayer.DRAROVELLayer.Delete(curState.CurrentSelectionNetPolygon.Uid);
                }

                    scratchLayer.DRAROVELLayer.Transparency = settings.Transparency;
                var mouseCurrentMapPoint = viewer.ScreenToMap(e.Location);

                    #region draw bounding box
                    var extendedExtent = BuildExtent(curState.MouseDownMapPoint, mouseCurrentMapPoint);
                    var boxRect = ConvertMouseArgsTo(curState.MouseDownMapPoint, mouseCurrentMapPoint);

                    DRAROVEL_ShapePolygon boundingBox = new DRAROVEL_ShapePolygon();

                boundingBox.AddPart();
                boundingBox.AddPoint(new DRAROVEL_Point(boxRect.BottomLeft.X, boxRect.BottomLeft.Y));
                boundingBox.AddPoint(new DRAROVEL_Point(boxRect.TopLeft.X, boxRect.TopLeft.Y));
                boundingBox.AddPoint(new DRAROVEL_Point(boxRect.TopRight.X, boxRect.TopRight.Y));
                boundingBox.AddPoint(new DRAROVEL_Point(boxRect.BottomRight.X, boxRect.BottomRight.Y));

                    // The reference is replaced with the shape AddShape returns, so the style
                    // below is set on the layer's shape and its Uid is the one later passed to
                    // Delete.
                    boundingBox = (DRAROVEL_ShapePolygon)curState.ScratchLayer.DRAROVELLayer.AddShape(boundingBox);

                boundingBox.Params.Area.OutlineStyle = curState.Settings.OutlineStyle;
                boundingBox.Params.Area.OutlinePattern = curState.Settings.OutlinePattern;
                boundingBox.Params.Area.OutlineWidth = -4;
                boundingBox.Params.Area.Color = settings.Color;
                boundingBox.Params.Area.OutlineColor = settings.OutlineColor;

                curState.CurrentSelectionNetPolygon = boundingBox;

                #endregion draw bounding box

                // Repaints the whole visible extent so the old rectangle disappears and the new
                // one appears.
                viewer.InvalidateExtent(viewer.Extent);
            }
            catch (Exception e2)
            {
                e2.DisplayException();
            }
            };
            viewer.MouseMove += onMouseMove;

            onMouseDoubleClick = (s, e) =>
            {
                try
                {
                    curState.WasDoubleClicked = true;
                }
                catch (Exception e2)
                {
                    e2.DisplayException();
                }
            };
            viewer.MouseDoubleClick += onMouseDoubleClick;
            
            onMouseUp = (s, e) =>
            {
                try
                {
                    // Cleared before the mode and button checks, so any release ends the drag.
                    curState.MouseIsDown = false;
                    if (viewer.Mode != DRAROVEL_ViewerMode.Select)
                        return;

                    if (!e.Button.HasFlag(MouseButtons.Left))
                        return;

                    System.Diagnostics.Trace.WriteLine($"MouseUp Clicks{e.Clicks}");

                    //if a click was handled we don't want to fill extra shapes to the selection.
                    if (curState.MouseClickHandled)
                        return;

                    //to cancel out the following selection we only want to double-click if there has not already been two mouse clicks and a movement during that process.
                    if (curState.WasDoubleClicked)
                    {
                        curState.MouseMovedWhileDown = false;
                        curState.WasDoubleClicked = false; //also reset this because this is a MouseUp we are working with (not a double-click)
                        return;
                    }

                    if (curState.ScratchLayer == null || curState.CurrentSelectionNetPolygon == null)
                        return;

                    // The rectangle is removed before the search, so it does not stay on the map
                    // after the drag.
                    curState.ScratchLayer.DRAROVELLayer.Delete(curState.CurrentSelectionNetPolygon.Uid);
                    
                    var mouseCurrentMapPoint = viewer.ScreenToMap(e.Location);
                    // The search window runs from the stored press point to the release point, not
                    // to the corner of the last drawn rectangle.
                    fullShapes = LoadShapesWithinBounds(curState, viewer, layersToSearchShapesFrom, curState.MouseDownMapPoint, mouseCurrentMapPoint);
                    nettedShapesSelector(fullShapes, curState.ScratchLayer.Extent);

                    curState.MouseMovedWhileDown = false;
                }
                catch (Exception e2)
                {
                    e2.DisplayException();
                }
            };
            viewer.MouseUp += onMouseUp;

            //viewer.MouseClick will not have a registered click for the first click because it is blocked by MouseDown; 
            //it will, however, tell the difference between a click or a drag
            onMouseClick = (s, e) =>
            {
                // WinForms raises MouseClick before MouseUp for the same release, so this flag is
                // already set when onMouseUp reads it. After a drag MouseMovedWhileDown is true,
                // the flag stays false, and MouseUp goes on to select.
                var dState = curState;

                if (dState.MouseMovedWhileDown)
                {
                    dState.MouseClickHandled = false;
                    return;
                }

                dState.MouseClickHandled = true;
            };
            viewer.MouseClick += onMouseClick;

            // Disposing the returned settings runs the same cleanup as disposing the viewer.
            settings.Disposed += disposed;

            return curState.Settings;
        }
    }
}
