/*
 * Renders map shapes, labels, editor views and raw drawing calls with Direct2D through SharpDX. It
 * draws into Direct3D 10 textures wrapped in T_CanvasEncapsulation objects and copies the results
 * back into the System.Drawing bitmaps held by Context. The calls must come in this order:
 * CreateContext (which builds the base canvas through RestoreContext), then BeforeDraw to seed
 * each canvas from its bitmap and begin drawing, then the Render* and Canvas* calls, then
 * AfterDraw to end drawing and copy every canvas back. The field fastcanvas names the canvas that
 * every low-level helper draws on; the public entry points, the editor path and the transparency
 * path point it at another canvas and put it back afterwards. Map coordinates become pixels as (x
 * + FExtentX) * FZoom and (-y + FExtentY) * FZoom, so screen Y runs opposite to map Y.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using SharpDX;
    using global::SharpDX.Direct2D1;
    using global::SharpDX.DirectWrite;

    /// <summary>
    /// Implementation of generic renderer for SharpDX.
    /// </summary>
    public partial class DRAROVEL_RendererSharpDX : DRAROVEL_RendererAbstract
    {
        /// <summary>
        /// Compared against marker and line sizes. When a marker size equals it, drawPoint and
        /// drawMultiPoint use Viewer.SelectionWidth instead. When a line or outline width equals
        /// it, drawArc and drawPolygon do not add that width to the selection stroke.
        /// </summary>
        const int DEFAULT_VALUE = -268435455;

        /// <summary>
        /// Base-map canvas, sized to Context.BaseMap. RestoreContext creates it and ReleaseContext
        /// frees it. BeforeDraw begins drawing on it, and AfterDraw and Flush end that drawing.
        /// PaintExtra replaces it for the length of its callback so that RenderShape draws into the
        /// extra canvas.
        /// </summary>
        T_CanvasEncapsulation fast;

        /// <summary>
        /// Canvas for selection highlights. BeforeDraw gives it its own texture only when
        /// Context.Selection is set; otherwise it is the same object as fast. AfterDraw frees only
        /// a separate texture and sets the alias to null.
        /// </summary>
        T_CanvasEncapsulation fastselection;

        /// <summary>
        /// Canvas that RenderChart draws on. Like fastselection, it is a separate texture only when
        /// Context.Charts is set, and otherwise it is the same object as fast between BeforeDraw
        /// and AfterDraw.
        /// </summary>
        T_CanvasEncapsulation fastcharts;

        /// <summary>
        /// Canvas that RenderLabel draws on. drawLabelAtPosition draws label boxes straight onto it
        /// and drawHtmlText reads its factory. It is separate only when Context.Labels is set.
        /// </summary>
        T_CanvasEncapsulation fastlabels;

        /// <summary>
        /// Transparent canvas for the shape editor. beginEditorView creates it and endEditorView
        /// frees it. RenderShape selects it while fast_outline is true, so the editor outline lands
        /// here and not on the base map.
        /// </summary>
        T_CanvasEncapsulation fastview;

        /// <summary>
        /// Layer created by LockTransparent and composited onto fast by UnlockTransparent. While it
        /// is non-null, RenderShape and both RenderBitmap overloads draw into it instead of fast.
        /// </summary>
        T_CanvasEncapsulation fasttransparency;

        /// <summary>
        /// Current drawing target for every Canvas* method, draw* helper and the
        /// CanvasPen/CanvasBrush/CanvasFont accessors. Every method that points it elsewhere stores
        /// the previous value and restores it in a finally block, so nested calls unwind correctly.
        /// </summary>
        T_CanvasEncapsulation fastcanvas;

        /// <summary>
        /// Set only by renderEditedShape for the length of the editor drawing. While it is true,
        /// RenderShape picks fastview and renderArc and renderPolygon draw a plain outline through
        /// renderShapeOutline instead of their styled rendering.
        /// </summary>
        bool fast_outline;

        /// <summary>
        /// Minimum Manhattan distance in screen pixels between two consecutive vertices that the
        /// path builders keep. Closer vertices are dropped. RestoreContext sets it to 1.
        /// </summary>
        int pixelTolerance;

        /// <summary>
        /// Set to 2 in RestoreContext alongside pixelTolerance.
        /// </summary>
        int pixelToleranceLarge;

        /// <summary>
        /// Shape whose projected extent anchors pattern and bitmap fills for the draw in progress.
        /// It is null between draws, and the render* methods clear it in finally blocks, so
        /// getShapeOrigin falls back to (0,0) whenever no source is set.
        /// </summary>
        object currentSource;

        /// <summary>
        /// Creates every PathGeometry and every canvas render target. doDestroy disposes it after
        /// the device.
        /// </summary>
        global::SharpDX.Direct2D1.Factory d2dFactory;

        /// <summary>
        /// Device that owns all canvas textures. The constructor creates a hardware device, or a
        /// WARP device if the hardware creation throws.
        /// </summary>
        global::SharpDX.Direct3D10.Device1 d3dDevice;

        /// <summary>
        /// Template for every canvas texture. RestoreContext sets its width and height from the
        /// base map, so all canvases match that size. fillWithSymbol works on a copy with a
        /// different size.
        /// </summary>
        global::SharpDX.Direct3D10.Texture2DDescription textureDescription;

        /// <summary>
        /// Render-target settings shared by all canvases: default type, premultiplied BGRA, 96 DPI,
        /// and a usage chosen together with the device.
        /// </summary>
        RenderTargetProperties targetProperties;

        /// <summary>
        /// Brush cache kept as object and cast to T_dxBrushCache at every use, where it is passed
        /// to the pen, brush and font wrappers. doDestroy frees it.
        /// </summary>
        object brushCache;

        /// <summary>
        /// Shared DirectWrite factory used to build the TextFormat and TextLayout objects in the
        /// font metric, text extent and text drawing methods.
        /// </summary>
        global::SharpDX.DirectWrite.Factory writeFactory;

        /// <summary>
        /// The base class's CanvasPen, CanvasBrush and CanvasFont properties read and write through
        /// these accessors, so they always refer to whichever canvas fastcanvas currently names.
        /// After fastcanvas is swapped, the same property reaches a different canvas.
        /// </summary>
        protected override DRAROVEL_Pen fget_CanvasPen()
        {
            return fastcanvas.Pen;
        }

        protected override void fset_CanvasPen(DRAROVEL_Pen _value)
        {
            fastcanvas.Pen = _value;
        }

        protected override DRAROVEL_Brush fget_CanvasBrush()
        {
            return fastcanvas.Brush;
        }

        protected override void fset_CanvasBrush(DRAROVEL_Brush _value)
        {
            fastcanvas.Brush = _value;
        }

        protected override DRAROVEL_Font fget_CanvasFont()
        {
            return fastcanvas.Font;
        }

        protected override void fset_CanvasFont(DRAROVEL_Font _value)
        {
            fastcanvas.Font = _value;
        }

        /// <summary>
        /// Fixed identification string that names this renderer and its Direct2D target type.
        /// </summary>
        protected override string fget_Info()
        {
            return "[DRAROVEL_RendererSharpDX:Direct2D1.RenderTarget]";
        }

        /// <summary>
        /// Returns the screen pixel of the top-left corner of currentSource's projected extent.
        /// Example: with XMin 10, YMax 50, FExtentX -5, FExtentY 60 and FZoom 2, dx = (10 - 5) * 2
        /// = 10 and dy = (-50 + 60) * 2 = 20, so the origin is (10, 20).
        /// </summary>
        private System.Drawing.Point getShapeOrigin()
        {
            DRAROVEL_Extent extent;
            int origin_x;
            int origin_y;
            double dx;
            double dy;

            System.Drawing.Point result ; 

            if (currentSource == null )
            {
                result = new System.Drawing.Point(0,0) ;
            }
            else
            {
                // currentSource is set by the render* methods only around a draw call and is
                // expected to be a DRAROVEL_Shape. The origin anchors bitmap and pattern fills to the
                // shape's top-left corner, so patterns move with the shape instead of with the
                // screen.
                extent = (currentSource as DRAROVEL_Shape).ProjectedExtent;
                // The top-left corner uses XMin and YMax because map Y grows upward. The negated
                // YMax therefore gives the smallest screen Y.
                dx = (extent.XMin + FExtentX) * FZoom;
                dy = (-extent.YMax + FExtentY) * FZoom;
                // If either coordinate is at or below this bound, both are passed through Max
                // against it before rounding. The value that reaches the int cast is then never
                // below the bound.
                if (dx > -1073741824.0 && dy > -1073741824.0)
                {
                    origin_x = (int)LorlaRel.RTL.__Global.RoundS(dx);
                    origin_y = (int)LorlaRel.RTL.__Global.RoundS(dy);
                }
                else
                {
                    origin_x = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Max(dx, -1073741824.0));
                    origin_y = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Max(dy, -1073741824.0));
                }

                result = new System.Drawing.Point(origin_x, origin_y);
            }

            return result; 
        }

        /// <summary>
        /// Projects one vertex, or the centroid, of a shape to screen pixels as floats, without
        /// rounding or clamping. Example: vertex (3, 4), FExtentX 1, FExtentY 10 and FZoom 5 give
        /// ((3 + 1) * 5, (-4 + 10) * 5) = (20, 30).
        /// </summary>
        private Vector2 mapToScreen(DRAROVEL_Shape _shape,
                                    int _part,
                                    int _point)
        {
            double px;
            double py;
            float sx;
            float sy;

            px = 0;
            py = 0;
            // The centroid is used only when both indices are negative. If just one of them is
            // negative, the call still goes to GetPointEx with that index.
            if((_part <0)&&(_point <0))
            {
                px = _shape.Centroid().X;
                py = _shape.Centroid().Y;
            }
            else
            {
                _shape.GetPointEx(_part, _point, ref px, ref py);
            }
            sx = (float)((px + FExtentX) * FZoom);
            sy = (float)((-py + FExtentY) * FZoom);

            return new Vector2(sx,sy) ;
        }

        /// <summary>
        /// Loads the canvas's T_Pen with the stroke settings that SelectPen later turns into a
        /// Direct2D pen. The fields are changed in place, so the settings persist on that canvas
        /// until the next preparePen call.
        /// </summary>
        private void preparePen(T_CanvasEncapsulation _canvas,
                                DRAROVEL_Color _color,
                                DRAROVEL_PenStyle _style,
                                DRAROVEL_Bitmap _bitmap,
                                DRAROVEL_BrushStyle _pattern,
                                System.Drawing.Point _origin,
                                DRAROVEL_LineCap _cap,
                                DRAROVEL_LineJoin _join,
                                int _width)
        {
            // A width of zero forces the Clear style, whatever style was passed in.
            if(_width == 0)
                (_canvas.DxPen as T_Pen).Style = DRAROVEL_PenStyle.Clear;
            else
                (_canvas.DxPen as T_Pen).Style = _style;

            // A non-empty bitmap takes priority over the pattern. In that branch Pattern is not
            // assigned, so it keeps the value from the previous call.
            if (!DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap))
            {
                (_canvas.DxPen as T_Pen).Bitmap = _bitmap;
            }
            else
            {
                (_canvas.DxPen as T_Pen).Bitmap = null;
                (_canvas.DxPen as T_Pen).Pattern = _pattern;
            }

            (_canvas.DxPen as T_Pen).Origin = _origin;

            (_canvas.DxPen as T_Pen).Width = _width;
            (_canvas.DxPen as T_Pen).Color = _color;
            (_canvas.DxPen as T_Pen).LineCap = _cap;
            (_canvas.DxPen as T_Pen).LineJoin = _join;
        }

        /// <summary>
        /// Loads the canvas's T_Brush for the next fill. A non-empty bitmap sets the style to Solid
        /// and keeps the bitmap; otherwise the pattern value becomes the brush style. Origin and
        /// colour are set in both cases.
        /// </summary>
        private void prepareBrush(T_CanvasEncapsulation _canvas,
                                  DRAROVEL_Color _color,
                                  DRAROVEL_Bitmap _bitmap,
                                  DRAROVEL_BrushStyle _pattern,
                                  System.Drawing.Point _origin)
        {
            if (!DRAROVEL_Bitmap.IsNilOrEmpty(_bitmap))
            {
                (_canvas.DxBrush as T_Brush).Bitmap = _bitmap;
                (_canvas.DxBrush as T_Brush).Style = DRAROVEL_BrushStyle.Solid;
            }
            else
            {
                (_canvas.DxBrush as T_Brush).Bitmap = null;
                (_canvas.DxBrush as T_Brush).Style = _pattern;
            }
            (_canvas.DxBrush as T_Brush).Origin = _origin;
            (_canvas.DxBrush as T_Brush).Color = _color;
        }


        /// <summary>
        /// Draws on fastcanvas; drawRectangleOn takes an explicit canvas.
        /// </summary>
        private void drawRectangle(float _x,
                                   float _y,
                                   float _width,
                                   float _height)
        {
            drawRectangleOn(_x, _y, _width, _height, fastcanvas);
        }

        /// <summary>
        /// Fills, then strokes, an axis-aligned rectangle on the given canvas. useBrush and usePen
        /// gate the two steps separately. If SelectBrush or SelectPen returns null, that step is
        /// skipped. Each selected brush and pen is freed right after its single draw.
        /// </summary>
        private void drawRectangleOn(float _x,
                                     float _y,
                                     float _width,
                                     float _height,
                                     T_CanvasEncapsulation _canvas)
        {
            T_dxBrush brush;
            T_dxPen pen;
            Object obj;

            if (_canvas.useBrush)
            {
                brush = (_canvas.DxBrush as T_Brush).SelectBrush(_canvas, brushCache as T_dxBrushCache);
                if (brush != null)
                {
                    _canvas.Target.FillRectangle(new RectangleF(_x, _y, _width, _height), brush.DXBrush);

                    // FreeObject takes a ref object, so the wrapper is passed through obj and the
                    // returned value is cast back. The same three-step pattern is used for every
                    // temporary pen, brush, font and canvas in this class.
                    obj = brush;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    brush = (T_dxBrush)obj;
                }
            }
            if (_canvas.usePen)
            {
                pen = (_canvas.DxPen as T_Pen).SelectPen(_canvas, brushCache as T_dxBrushCache);
                if (pen != null)
                {
                    _canvas.Target.DrawRectangle(new RectangleF(_x, _y, _width, _height), pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                    obj = pen;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    pen = (T_dxPen)obj;
                }
            }
        }

        /// <summary>
        /// Draws on fastcanvas. The first two arguments are the ellipse centre, not its corner.
        /// </summary>
        private void drawEllipse(float _x,
                                 float _y,
                                 float _width,
                                 float _height)
        {
            drawEllipseOn(_x, _y, _width, _height, fastcanvas);
        }

        /// <summary>
        /// Unlike CanvasDrawEllipse, _x and _y here are the centre, and width and height are halved
        /// into radii. Example: (50, 40, 10, 6) gives an ellipse centred at (50, 40) with radii 5
        /// and 3.
        /// </summary>
        private void drawEllipseOn(float _x,
                                   float _y,
                                   float _width,
                                   float _height,
                                   T_CanvasEncapsulation _canvas)
        {
            T_dxBrush brush;
            T_dxPen pen;
            Object obj;

            if (_canvas.useBrush)
            {
                brush = (_canvas.DxBrush as T_Brush).SelectBrush(_canvas, brushCache as T_dxBrushCache);
                if (brush != null)
                {
                    _canvas.Target.FillEllipse(new Ellipse(new Vector2(_x, _y), _width / 2, _height / 2), brush.DXBrush);

                    obj = brush;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    brush = (T_dxBrush)obj;
                }
            }
            if (_canvas.usePen)
            {
                pen = (_canvas.DxPen as T_Pen).SelectPen(_canvas, brushCache as T_dxBrushCache);
                if (pen != null)
                {
                    _canvas.Target.DrawEllipse(new Ellipse(new Vector2(_x, _y), _width / 2, _height / 2), pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                    obj = pen;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    pen = (T_dxPen)obj;
                }
            }
        }

        /// <summary>
        /// Draws a closed marker outline built from screen points on fastcanvas. With fewer than
        /// two points nothing is drawn and no path is created.
        /// </summary>
        private void drawMarkerPolygon(Vector2[] _points)
        {
            PathGeometry path;
            T_dxBrush brush;
            T_dxPen pen;
            Object obj;

            if (_points.Length < 2)
                return;

            // The path starts at the first point, joins the rest and closes back to the start.
            buildMarkerPath(_points, out path);

            if (fastcanvas.useBrush)
            {
                brush = (fastcanvas.DxBrush as T_Brush).SelectBrush(fastcanvas, brushCache as T_dxBrushCache);
                if (brush != null)
                {
                    // The fill brush also strokes the same geometry with Direct2D's default width
                    // of one pixel, then the pen strokes it if usePen is set.
                    fastcanvas.Target.FillGeometry(path, brush.DXBrush);
                    fastcanvas.Target.DrawGeometry(path, brush.DXBrush);

                    obj = brush;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    brush = (T_dxBrush)obj;
                }
            }
            if (fastcanvas.usePen)
            {
                pen = (fastcanvas.DxPen as T_Pen).SelectPen(fastcanvas, brushCache as T_dxBrushCache);
                if (pen != null)
                {
                    fastcanvas.Target.DrawGeometry(path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                    obj = pen;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    pen = (T_dxPen)obj;
                }
            }
            // The path belongs to this method, so it is disposed here after both passes.
            path.Dispose();
        }

        private void drawPath(PathGeometry _path)
        {
            // Draws on fastcanvas with both the brush and the pen, subject to its useBrush and
            // usePen flags.
            drawPathOn(_path, fastcanvas);
        }

        /// <summary>
        /// Same fill-then-stroke sequence as drawRectangleOn, applied to an arbitrary geometry.
        /// </summary>
        private void drawPathOn(PathGeometry _path,
                                T_CanvasEncapsulation _canvas)
        {
            T_dxBrush brush;
            T_dxPen pen;
            Object obj;

            if (_canvas.useBrush)
            {
                brush = (_canvas.DxBrush as T_Brush).SelectBrush(_canvas, brushCache as T_dxBrushCache);
                if (brush != null)
                {
                    _canvas.Target.FillGeometry(_path, brush.DXBrush);

                    obj = brush;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    brush = (T_dxBrush)obj;
                }
            }
            if (_canvas.usePen)
            {
                pen = (_canvas.DxPen as T_Pen).SelectPen(_canvas, brushCache as T_dxBrushCache);
                if (pen != null)
                {
                    _canvas.Target.DrawGeometry(_path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                    obj = pen;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    pen = (T_dxPen)obj;
                }
            }
        }

        private void drawPathOutline(PathGeometry _path)
        {
            // Strokes on fastcanvas only; no fill is attempted.
            drawPathOutlineOn(_path, fastcanvas);
        }

        /// <summary>
        /// Strokes the geometry with the canvas's prepared pen when usePen is set, and never fills
        /// it, so it suits the open figures built for arcs.
        /// </summary>
        private void drawPathOutlineOn(PathGeometry _path,
                                       T_CanvasEncapsulation _canvas)
        {
            T_dxPen pen;
            Object obj;

            if (_canvas.usePen)
            {
                pen = (_canvas.DxPen as T_Pen).SelectPen(_canvas, brushCache as T_dxBrushCache);
                if (pen != null)
                {
                    _canvas.Target.DrawGeometry(_path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                    obj = pen;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    pen = (T_dxPen)obj;
                }
            }
        }

        /// <summary>
        /// Draws one marker centred on a screen point. Without selection the marker's own shape is
        /// drawn on fastcanvas. With selection the marker's square bounding box is drawn on
        /// fastselection instead. A size of zero draws nothing.
        /// </summary>
        private void drawMarker(Vector2 _origin,
                                DRAROVEL_MarkerStyle _style,
                                int _size,
                                bool _selection)
        {
            float left, top,
            width, height;
            if (_size == 0)
                return;
            int size = _size;

            if (!_selection)
            {
                drawMarkerStyle(_style, size, _origin);
            }
            else
            {
                // Offsets of -64 and 64 are in 1/128ths of the size, so they span half the size on
                // each side. Example: size 10 at origin (100, 50) gives left 95 and top 45, with
                // width and height 10.
                left = markerX(-64, _origin, size);
                top = markerY(-64, _origin, size);
                width = markerX(64, _origin, size) - left;
                // A span that comes out as exactly zero is raised to one pixel, so the box still
                // has extent.
                if (width == 0)
                    width = 1;

                height = markerY(64, _origin, size) - top;
                if (height == 0)
                    height = 1;

                drawRectangleOn(left, top, width, height, fastselection);
            }
        }

        /// <summary>
        /// Draws one point shape and, if needed, its selection marker, with fills anchored to
        /// _source.
        /// </summary>
        private void renderPoint(DRAROVEL_ShapePoint _shape,
                                 DRAROVEL_ShapePoint _source,
                                 bool _selectionOnly)
        {
            double rotation = 0;
            DRAROVEL_ParamsMarker marker;

            // A zoom of zero or below calls __Global.Abort before anything else happens, because
            // every screen mapping multiplies by FZoom.
            if (FZoom <= 0)
                LorlaRel.RTL.__Global.Abort();

            marker = _shape.Params.Marker;
            // A marker size of zero ends here, before currentSource is set, so neither the point
            // nor its selection is drawn.
            if (marker.Size == 0)
                return;

            // _source may be null. getShapeOrigin then returns (0,0), so fills anchor to the
            // canvas corner instead of the shape.
            currentSource = _source;
            try
            {
                // The rotation that drawPoint writes back through the ref parameter is not used
                // further here.
                drawPoint(_shape, marker, _selectionOnly, ref rotation);
            }
            catch (Exception)
            {
            }
            finally
            {
                currentSource = null;
            }
        }

        /// <summary>
        /// Same sequence as renderPoint for a multipoint shape: zoom check, zero-size exit, source
        /// anchoring, then drawMultiPoint with its exceptions caught and currentSource cleared.
        /// </summary>
        private void renderMultiPoint(DRAROVEL_ShapeMultiPoint _shape,
                                      DRAROVEL_ShapeMultiPoint _source,
                                      bool _selectionOnly)
        {
            double rotation = 0;
            DRAROVEL_ParamsMarker marker;

            if (FZoom <= 0)
                LorlaRel.RTL.__Global.Abort();

            marker = _shape.Params.Marker;
            if (marker.Size == 0)
                return;

            currentSource = _source;
            try
            {
                drawMultiPoint(marker, ref rotation, _shape, _selectionOnly);
            }
            catch (Exception)
            {
            }
            finally
            {
                currentSource = null;
            }
        }

        /// <summary>
        /// Draws a polyline shape. In editor outline mode it only strokes the bare geometry with
        /// the editor line style, and that path does not set currentSource.
        /// </summary>
        private void renderArc(DRAROVEL_ShapeArc _shape,
                               DRAROVEL_ShapeArc _source,
                               bool _selectionOnly,
                               DRAROVEL_RendererMultipassMode _outlineMode)
        {
            if (FZoom <= 0)
                LorlaRel.RTL.__Global.Abort();

            // fast_outline is true only inside renderEditedShape, where RenderShape has already
            // pointed fastcanvas at fastview.
            if (fast_outline)
            {
                renderShapeOutline(_shape);
                return;
            }

            DRAROVEL_ParamsLine line = _shape.Params.Line;

            currentSource = _source;
            try
            {
                // _outlineMode decides whether drawArc strokes the outline pass, the body pass or
                // both.
                drawArc(line, _shape, _outlineMode, _selectionOnly);
            }
            catch (Exception)
            {
            }
            finally
            {
                currentSource = null;
            }
        }

        /// <summary>
        /// Draws a polygon or multipatch shape. It follows the same zoom check, outline-mode
        /// shortcut and currentSource handling as renderArc.
        /// </summary>
        private void renderPolygon(DRAROVEL_ShapePolygon _shape,
                                   DRAROVEL_ShapePolygon _source,
                                   bool _selectionOnly)
        {
            if (FZoom <= 0)
                LorlaRel.RTL.__Global.Abort();

            if (fast_outline)
            {
                renderShapeOutline(_shape);
                return;
            }

            DRAROVEL_ParamsArea area = _shape.Params.Area;

            currentSource = _source;
            try
            {
                drawPolygon(_shape, area, _selectionOnly);
            }
            catch (Exception)
            {
            }
            finally
            {
                currentSource = null;
            }
        }

        /// <summary>
        /// Each subshape goes back through the public RenderShape, which chooses the canvas again
        /// and restores it afterwards. Nested complexes therefore recurse, with the canvas and
        /// currentSource handled at each level.
        /// </summary>
        private void renderComplex(DRAROVEL_ShapeComplex _shape,
                                   DRAROVEL_ShapeComplex _source,
                                   bool _selectionOnly,
                                   DRAROVEL_RendererMultipassMode _outlineMode)
        {
            // When given, _source must hold at least as many subshapes as _shape, because both are
            // indexed in step.
            for (int i = 0; i < _shape.ShapesCount; i++)
                RenderShape(_shape.GetShape(i), _source?.GetShape(i), _selectionOnly, _outlineMode);
        }

        /// <summary>
        /// Places and draws one label near a shape. It checks visibility, text and duplicates,
        /// computes a pixel box from twips, anchors it at PointOnShape, sets the canvas font and
        /// rotation, measures the HTML text, and then tries each position flag in a fixed order
        /// until one is placed.
        /// </summary>
        private void renderLabelAtPoint(DRAROVEL_Shape _shape)
        {
            int origin_x;
            int origin_y;
            string text;
            System.Drawing.Rectangle rect;
            System.Drawing.Point size;
            System.Drawing.Point extent;
            double angle;
            double angle_sin, angle_cos;
            int offset, chart_offset;
            DRAROVEL_Point point;
            System.Drawing.Point empty;

            // Both size and the sine/cosine values start at zero; angle_sin and angle_cos stay
            // zero unless the label is rotated.
            empty = default(System.Drawing.Point);
            size = empty;
            angle_sin = 0;
            angle_cos = 0;

            DRAROVEL_ParamsLabel labels = _shape.Params.Labels;
            // An invisible label or an empty label text draws nothing.
            if (!labels.Visible)
                return;

            text = _shape.GetLabel();
            if (LorlaRel.RTL.__Global.IsStringEmpty(text))
                return;

            // In tiled mode this early duplicate test is skipped. drawLabelAtPosition then tests
            // duplicates only for shapes that the label register has not seen yet.
            if (!FTiled && !labels.Duplicates && Viewer.LabelsReg.IsDuplicated(text))
                return;

            DRAROVEL_ParamsMarker marker = _shape.Params.Marker;
            DRAROVEL_Color color = labels.Color;
            DRAROVEL_LabelAlignment alignment = labels.Alignment;
            DRAROVEL_LabelPosition position = labels.Position;

            // The label box is converted from twips to pixels, with its top-left at (0,0). Its
            // right and bottom edges are used as width and height from here on.
            rect = LorlaRel.RTL.__Global.Rect(0, 0,
                                              TwipsToPixels(labels.Width),
                                              TwipsToPixels(labels.Height));

            // A box with zero or negative width or height gives no room for text, so nothing is
            // drawn.
            if (rect.Right - rect.Left <= 0 || rect.Bottom - rect.Top <= 0)
                return;

            point = _shape.PointOnShape();
            // Anchor pixel of the label, using the same mapping as mapToScreen but rounded to
            // integers.
            origin_x = (int)LorlaRel.RTL.__Global.RoundS((point.X + FExtentX) * FZoom);
            origin_y = (int)LorlaRel.RTL.__Global.RoundS((-point.Y + FExtentY) * FZoom);

            // CanvasFont is the current canvas's font (fastlabels during RenderLabel). These
            // settings stay on that canvas after the method returns.
            CanvasFont.Name = labels.FontName;
            CanvasFont.Size = TwipsToPoints(labels.FontSize);
            CanvasFont.Style = labels.FontStyle;
            CanvasFont.Color = labels.FontColor;

            // Font sizes under one point end the label here. This happens before any transform is
            // set, so no cleanup is needed.
            if (CanvasFont.Size < 1)
                return;

            // Starting from labels.Rotate: Cascaded mode adds the viewer rotation only when
            // RotateIndirect is set. Separated mode adds it unless RotateIndirect is set and
            // Rotate is zero. Always mode adds it in every case. Any other mode keeps
            // labels.Rotate. Example: Rotate 0 with RotateIndirect in Separated mode stays at 0.
            angle = labels.Rotate;
            switch(_shape.Layer.LabelingMode)
            {
                case DRAROVEL_LayerLabelingMode.CascadedLabelling:
                    if(labels.RotateIndirect)
                        angle = labels.Rotate + Viewer.RotationAngle;
                    break;
                case DRAROVEL_LayerLabelingMode.SeparatedLabelling:
                    if(!labels.RotateIndirect||angle != 0)
                        angle = labels.Rotate + Viewer.RotationAngle;
                    break;
                case DRAROVEL_LayerLabelingMode.AlwaysLabelling:
                    angle = labels.Rotate + Viewer.RotationAngle;
                    break;
            }
            // With a nonzero angle the canvas is rotated around the anchor pixel.
            // drawLabelAtPosition then lays the label out around (0,0) in that rotated frame
            // instead of around the anchor.
            if (angle != 0 )
            {
                CanvasSetTransformation(angle, origin_x, origin_y);
                angle_sin = LorlaRel.RTL.__Global.Sin(angle);
                angle_cos = LorlaRel.RTL.__Global.Cos(angle);
            }

            try
            {
                size.X = rect.Right;
                size.Y = rect.Bottom;
                // The HTML text is measured within the label box as the maximum size, and the
                // result becomes the new width and height.
                size = measureHtmlText(text, size, alignment);
                rect = new System.Drawing.Rectangle(0,0,size.X,size.Y);

                if (rect.Right - rect.Left <= 0 || rect.Bottom - rect.Top <= 0)
                    return;

                extent = CanvasTextExtent(text);
                // The measured size is clamped back to the configured box. Example: a 100x40 box
                // with text measuring 120x30 gives a size of 100x30.
                if (rect.Right > TwipsToPixels(labels.Width))
                    size.X = TwipsToPixels(labels.Width);

                if (rect.Bottom > TwipsToPixels(labels.Height))
                    size.Y = TwipsToPixels(labels.Height);

                rect = new System.Drawing.Rectangle(0,0,size.X,size.Y);

                // Point and multipoint labels are pushed clear of the marker by half its size plus
                // its outline. Example: a 10-pixel marker with a 2-pixel outline gives an offset
                // of 7. Other shape types start at 0.
                switch (_shape.ShapeType)
                {
                    case DRAROVEL_ShapeType.Point:       
                    case DRAROVEL_ShapeType.MultiPoint:
                        offset = TwipsToPixels(marker.Size) / 2;
                        offset += TwipsToPixels(marker.OutlineWidth);
                        break;
                    default:
                        offset = 0; break;
                }

                // A chart larger than the marker pushes the label further, by half the chart size,
                // but only when chart values are present.
                if (_shape.Params.Chart.Size != 0 &&
                    !LorlaRel.RTL.__Global.IsStringEmpty(_shape.Params.Chart.Values))
                {
                    chart_offset = TwipsToPixels(_shape.Params.Chart.Size) / 2;
                    if (chart_offset > offset)
                        offset = chart_offset;
                }

                // The label's own outline width is added last, so the frame does not overlap the
                // marker or chart.
                offset += TwipsToPixels(labels.OutlineWidth);

                // Each position enabled in labels.Position is tried in this order: middle-centre,
                // middle-right, middle-left, up-centre, down-centre, up-right, up-left,
                // down-right, down-left. The first one that drawLabelAtPosition places ends the
                // method. rect is passed by ref, so a layer position handler that changes it also
                // affects the later attempts.
                if (((labels.Position & DRAROVEL_LabelPosition.MiddleCenter) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.MiddleCenter,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.MiddleRight) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.MiddleRight,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.MiddleLeft) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.MiddleLeft,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.UpCenter) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.UpCenter,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.DownCenter) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.DownCenter,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.UpRight) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.UpRight,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.UpLeft) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.UpLeft,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.DownRight) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.DownRight,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

                if (((labels.Position & DRAROVEL_LabelPosition.DownLeft) != 0) && drawLabelAtPosition(DRAROVEL_LabelPosition.DownLeft,
                    angle,
                    origin_x,
                    origin_y,
                    ref rect,
                    offset,
                    _shape,
                    ref angle_sin,
                    ref angle_cos,
                    labels,
                    text,
                    alignment,
                    color))
                {
                    return;
                }

            }
            finally
            {
                // The rotation is removed only if it was set, including after an early return from
                // inside the try block.
                if (angle != 0)
                    CanvasClearTransformation();
            }
        }

        /// <summary>
        /// Labels along the line when alignment is FollowLine; every other alignment goes through
        /// renderLabelAtPoint.
        /// </summary>
        private void renderArcLabel(DRAROVEL_Shape _shape)
        {
            if(_shape.Params.Labels.Alignment == DRAROVEL_LabelAlignment.FollowLine)
            {
                int part;
                string text = _shape.GetLabel();
                int last_part = _shape.GetNumParts()-1;
                for(part=0; part<=last_part; part++)
                {
                    // With duplicates disallowed, a successful part adds the text to the duplicate
                    // register, so the loop breaks at the next part. At most one part is then
                    // labelled. With duplicates allowed, every part is attempted.
                    if (_shape.Params.Labels.Duplicates || !Viewer.LabelsReg.IsDuplicated(text))
                    {
                        if(__Global.GisDrawArcLabel(_shape, _shape, part, text))
                            Viewer.LabelsReg.AddDuplicated(text);
                    }
                    else
                        break;
                }
            }
            else
                renderLabelAtPoint(_shape);
        }

        /// <summary>
        /// Strokes a shape's bare geometry with the editor's line style, without fill and without
        /// thinning vertices by tolerance. A null shape draws nothing.
        /// </summary>
        private void renderShapeOutline( DRAROVEL_Shape _shape )
        {
            DRAROVEL_Shape shape;
            PathGeometry path = null;
            shape = _shape;
            if (_shape == null)
                return;

            buildOutlinePath(out path, shape);

            // The editor style is written onto fastcanvas's own pen and brush, which is fastview
            // during editing, and it stays there after the call.
            fastcanvas.Brush.Color = Viewer.Editor.EditingLinesStyle.BrushColor;
            fastcanvas.Brush.Style = Viewer.Editor.EditingLinesStyle.BrushStyle;
            fastcanvas.Pen.Color = Viewer.Editor.EditingLinesStyle.PenColor;
            fastcanvas.Pen.Style = Viewer.Editor.EditingLinesStyle.PenStyle;
            fastcanvas.Pen.Width = Viewer.Editor.EditingLinesStyle.PenWidth;
            drawOutlinePath(path);

            // The path built above belongs to this method and is released once it has been
            // stroked.
            path.Dispose();
        }

        /// <summary>
        /// Draws the editor handles for every vertex inside the visible extent, optionally with
        /// point numbers and Z values. Handles too close to the previous one are skipped, and the
        /// vertex at the editor's current position is redrawn in the selected style at the end.
        /// </summary>
        private void renderEditorPoints( DRAROVEL_Shape _shape )
        {
            int part; 
            int point;
            int last_point;
            int x;
            int y;
            int last_x;
            int last_y;
            int text_x;
            int text_y;
            int text_width;
            DRAROVEL_Extent extent;
            DRAROVEL_Point3D point3d;
            double px = 0;
            double py = 0;
            extent = Viewer.VisibleExtent;

            // The handle radius is 45 twips in pixels. Circles are drawn from x - radius + 1 to x
            // + radius - 1 on each axis.
            int radius = TwipsToPixels( 45 );

            // The editing font is written onto the current canvas font before any text is measured
            // or drawn.
            setEditingFont(); 

            int last_part = _shape.GetNumParts()-1;
            for (part=0; part<=last_part; part++)
            {
                // Parts with no vertices are skipped before their point range is computed.
                if ( _shape.GetPartSize(part) <= 0 )
                    continue ;

                // The last vertex of a polygon part is skipped because it repeats the first one;
                // other shapes draw every vertex.
                if ( _shape is DRAROVEL_ShapePolygon )
                    last_point = _shape.GetPartSize(part) - 2;
                else
                    last_point = _shape.GetPartSize(part) - 1 ;

                // The last-drawn and last-numbered positions restart at -1000 for each part, so
                // the part's first visible vertex is normally drawn and numbered.
                last_x = -1000 ;
                last_y = -1000 ;
                text_x = -1000 ;
                text_y = -1000 ;
                for (point = 0; point <= last_point; point++)
                {
                    _shape.GetPointEx(part, point, ref px, ref py);
                    point3d = _shape.GetPoint3D(part, point);
                    // Vertices outside the visible extent are skipped without updating last_x and
                    // last_y, so the spacing test compares against the last vertex actually drawn.
                    if ( ( px < extent.XMin ) || ( px > extent.XMax ) ||
                        ( py < extent.YMin ) || ( py > extent.YMax ) )
                        continue;
                    x = (int)LorlaRel.RTL.__Global.RoundS((px + FExtentX) * FZoom);
                    y = (int)LorlaRel.RTL.__Global.RoundS((-py + FExtentY) * FZoom);

                    // Handles in the part being edited use the active style; all other parts use
                    // the inactive style.
                    if(part == Viewer.Editor.Part)
                        setActivePointsStyle();
                    else
                        setInactivePointsStyle();


                    // A handle is drawn only if its Manhattan distance from the last drawn handle
                    // is at least twice the radius. Example: radius 3 gives a threshold of 6, so
                    // after (10,10) a vertex at (13,12), distance 5, is skipped.
                    if (LorlaRel.RTL.__Global.Abs(last_x - x) + LorlaRel.RTL.__Global.Abs(y - last_y) >= 2 * radius)
                    {
                        last_x = x;
                        last_y = y;
                        drawEditorPoint(x - radius + 1, y - radius + 1, x + radius - 1, y + radius - 1);
                        // Numbers are thinned separately, with a threshold equal to the font size.
                        // Example: font size 8 needs a distance of 8 from the last numbered
                        // vertex.
                        if ((double)(LorlaRel.RTL.__Global.Abs(text_x - x) + LorlaRel.RTL.__Global.Abs(y - text_y)) >= 2 * LorlaRel.RTL.__Global.Abs((double)CanvasFont.Size / (double)2))
                        {
                            text_x = x;
                            text_y = y;
                            if (Viewer.Editor.ShowPointsNumbers)
                            {
                                // The vertex index is written just below and to the right of the
                                // handle.
                                drawEditorText(x + radius, y + radius, LorlaRel.RTL.__Global.IntToStr(point));

                                if (Viewer.Editor.ShowPoints3D)
                                {
                                    // The Z value is drawn above and to the left of the handle, in
                                    // two decimals. The brush is olive when Z differs from zero by
                                    // more than 1e-15, and red otherwise.
                                    setPoint3DColor(LorlaRel.RTL.__Global.Abs(point3d.Z) > 1e-15);

                                    text_width = textWidth(LorlaRel.RTL.__Global.Format("%.2f", new object[] { point3d.Z }));

                                    drawEditorText(x - radius * 2 - text_width, y - radius * 2, LorlaRel.RTL.__Global.Format("%.2f", new object[] { point3d.Z }));
                                }
                            }
                        }
                    }
                }
            }

            // The index is checked against the edited part's size before the vertex is read. A
            // negative PointPos, or one past the end, draws no selected handle.
            if (Viewer.Editor.PointPos >= 0 && Viewer.Editor.PointPos < _shape.GetPartSize(Viewer.Editor.Part))
            {
                setSelectedPointsStyle();
                _shape.GetPointEx(Viewer.Editor.Part, Viewer.Editor.PointPos, ref px, ref py);
                if ( ( px >= extent.XMin ) && ( px <= extent.XMax ) &&
                    ( py >= extent.YMin ) && ( py <= extent.YMax ) )
                {
                    x        = (int)LorlaRel.RTL.__Global.RoundS((px + FExtentX) * FZoom);
                    y        = (int)LorlaRel.RTL.__Global.RoundS((-py + FExtentY) * FZoom);
                    
                    drawEditorPoint(x - radius + 1, y - radius + 1, x + radius - 1, y + radius - 1);
                }
            }
        }

        /// <summary>
        /// Draws the shape being edited onto a transparent editor canvas and composites it onto the
        /// given Graphics. While fast_outline is set, RenderShape draws into fastview and only
        /// outlines are drawn. Empty shapes draw nothing and create no canvas.
        /// </summary>
        private void renderEditedShape( System.Drawing.Graphics _graphics ,
                                        DRAROVEL_Shape _shape )
        {
            if (_shape.IsEmpty)
                return;

            // fastcanvas is stored before beginEditorView replaces it, and restored in finally.
            T_CanvasEncapsulation canvas_store = fastcanvas;

            beginEditorView();

            fast_outline = true;
            try
            {
                // Only polygons and arcs have their geometry drawn here; every shape type then
                // gets its vertex handles.
                if ((_shape.ShapeType == DRAROVEL_ShapeType.Polygon ) ||
                    (_shape.ShapeType == DRAROVEL_ShapeType.Arc))
                    _shape.Draw();

                renderEditorPoints(_shape);
            }
            finally
            {
                // The flag is cleared and the canvas restored before the editor view is
                // composited, so endEditorView works on fastview alone.
                fast_outline = false;
                fastcanvas = canvas_store;

                endEditorView(_graphics);
            }
        }

        /*	Destroy resources.
        */
        override protected void doDestroy()
        {
            // Resources are released in this order: the text factory, the brush cache, the device
            // and then the Direct2D factory, with the base class cleanup last.
            writeFactory.Dispose();
            LorlaRel.RTL.__Global.FreeObject(ref brushCache);

            d3dDevice.Dispose();
            d2dFactory.Dispose();
            
            base.doDestroy();
        }

        /// <summary>
        /// Public constructor.
        /// </summary>
        public DRAROVEL_RendererSharpDX() : base ()
        {   
            // A single Direct2D factory serves every canvas and path geometry this instance
            // creates.
            d2dFactory = new SharpDX.Direct2D1.Factory();

            SharpDX.Direct3D10.ResourceOptionFlags options;
            RenderTargetUsage usage;

            // BgraSupport is the device flag Direct2D needs to render onto Direct3D 10 textures. A
            // hardware device is tried first and gets shared textures.
            try
            {
                d3dDevice = new SharpDX.Direct3D10.Device1(SharpDX.Direct3D10.DriverType.Hardware, SharpDX.Direct3D10.DeviceCreationFlags.BgraSupport);
                options = SharpDX.Direct3D10.ResourceOptionFlags.Shared;
                usage = RenderTargetUsage.None;
            }
            catch (Exception)
            {
                // If hardware device creation throws, a WARP software device is used instead, with
                // GDI-compatible textures and render targets.
                d3dDevice = new SharpDX.Direct3D10.Device1(SharpDX.Direct3D10.DriverType.Warp, SharpDX.Direct3D10.DeviceCreationFlags.BgraSupport);
                options = SharpDX.Direct3D10.ResourceOptionFlags.GdiCompatible;
                usage = RenderTargetUsage.GdiCompatible;
            }

            // Texture template for all canvases: 256x256 until RestoreContext resizes it, BGRA
            // 8-bit, usable as both render target and shader resource, one mip level, no
            // multisampling and no CPU access.
            textureDescription = new SharpDX.Direct3D10.Texture2DDescription();
            textureDescription.Usage             = SharpDX.Direct3D10.ResourceUsage.Default;
            textureDescription.BindFlags         = SharpDX.Direct3D10.BindFlags.ShaderResource |  SharpDX.Direct3D10.BindFlags.RenderTarget;
            textureDescription.CpuAccessFlags    = SharpDX.Direct3D10.CpuAccessFlags.None;
            textureDescription.Format            = SharpDX.DXGI.Format.B8G8R8A8_UNorm;
            textureDescription.OptionFlags       = options;
            textureDescription.ArraySize         = 1;
            textureDescription.Width             = 256;
            textureDescription.Height            = 256;
            textureDescription.MipLevels         = 1;
            textureDescription.SampleDescription = new SharpDX.DXGI.SampleDescription(1, 0);

            // At 96 DPI one Direct2D device-independent unit equals one pixel, so all coordinates
            // in this class are plain pixels.
            targetProperties      = new RenderTargetProperties(
                                        RenderTargetType.Default,
                                        new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm,SharpDX.Direct2D1.AlphaMode.Premultiplied),
                                        96,
                                        96,
                                        usage,
                                        SharpDX.Direct2D1.FeatureLevel.Level_DEFAULT
                                        );

            brushCache = new T_dxBrushCache();
            writeFactory = new SharpDX.DirectWrite.Factory(SharpDX.DirectWrite.FactoryType.Shared);

        }

        /// <summary>
        /// Create and initialize a new instance of the final implementation.
        /// Called internally.
        /// </summary>
        /// <returns>
        /// New instance of the renderer.
        /// </returns>
        override public DRAROVEL_RendererAbstract CreateInstance()
        {
            return new DRAROVEL_RendererSharpDX();
        }

        /// <summary>
        /// Create a rendering context.
        /// </summary>
        /// <param name="_parent">
        /// parent control
        /// </param>
        /// <param name="_viewer">
        /// parent viewer
        /// </param>
        /// <param name="_context">
        /// context object to interact with
        /// </param>
        /// <param name="_shift">
        /// shift from the upper left corner of the context
        /// </param>
        /// <param name="_width">
        /// context width
        /// </param>
        /// <param name="_height">
        /// context height
        /// </param>
        /// <param name="_ppi">
        /// PPI of a context for generic renderer
        /// </param>
        /// <param name="_fontscale">
        /// font scale; 100 is 100% scale
        /// </param>
        override public void CreateContext(IGIS_ViewerParent _parent,
                                           IGIS_Viewer _viewer,
                                           DRAROVEL_RendererContext _context,
                                           System.Drawing.Point _shift,
                                           int _width,
                                           int _height,
                                           int _ppi,
                                           int _fontscale)
        {
            // The base class stores the viewer, context and size first. RestoreContext then reads
            // Context.BaseMap, which must be a System.Drawing.Bitmap, to size the base canvas.
            base.CreateContext(_parent, _viewer, _context, _shift, _width, _height, _ppi, _fontscale);
            RestoreContext();
        }

        /// <summary>
        /// Restore rendering context from Bitmap.
        /// </summary>
        override public void RestoreContext ()
        {
            // Once the base canvas exists this method does nothing. Its size is fixed by the first
            // call after construction or after ReleaseContext.
            if (fast != null)
                return;

            // Every canvas created later from textureDescription takes the base map's width and
            // height.
            textureDescription.Width = (Context.BaseMap as System.Drawing.Bitmap).Width;
            textureDescription.Height = (Context.BaseMap as System.Drawing.Bitmap).Height;

            if (fast != null)
                fast.Dispose();

            fast = new T_CanvasEncapsulation(d2dFactory,
                                               new SharpDX.Direct3D10.Texture2D(d3dDevice, textureDescription),
                                               targetProperties);

            // The base canvas becomes the current target, and the optional layers and fill anchor
            // are reset.
            fastcanvas = fast;

            fastview = null;
            fasttransparency = null;
            currentSource = null;

            // Vertices closer than one pixel, measured as Manhattan distance, are dropped by the
            // path builders.
            pixelTolerance = 1;
            pixelToleranceLarge = 2;
        }

        /// <summary>
        /// Release rendering context.
        /// </summary>
        override public void ReleaseContext()
        {
            Object obj;

            // The base canvas goes through FreeObject and the returned value is stored back.
            // fastcanvas is set to null before the base class releases its part of the context.
            obj = fast;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fast = (T_CanvasEncapsulation)obj;
            fastcanvas = null;

            base.ReleaseContext();
        }

        /// <summary>
        /// Inform renderer that it will be used for shape painting.
        /// </summary>
        override public void PrepareHourglassContext()
        {
        }

        /// <summary>
        /// Call before all renderings. If buffering on, all buffers will be cleared.
        /// </summary>
        override public void BeforeDraw()
        {
            // Starts a frame. The base map bitmap is drawn into fast after BeginDraw, so the frame
            // begins from the bitmap's current pixels. The same happens for the selection, charts
            // and labels bitmaps, or the corresponding canvas is made an alias of fast.
            base.BeforeDraw();

            // The temporary Direct2D bitmap is drawn at its natural size at the top-left, with
            // nearest-neighbour sampling so pixels are copied unchanged, and then disposed.
            SharpDX.Direct2D1.Bitmap bitmap = T_dxUtilities.BitmapToBitmap(fast.Target, Context.BaseMap as System.Drawing.Bitmap);
            try
            {
                fast.Target.BeginDraw();
                fast.Target.DrawBitmap(bitmap, 1.0f, BitmapInterpolationMode.NearestNeighbor);
            }
            finally
            {
                (bitmap as IDisposable)?.Dispose()  ;
            }
            // A separate selection canvas exists only when the context has a selection bitmap;
            // otherwise selection highlights go straight onto the base map.
            if (Context.Selection != null)
            {
                fastselection = new T_CanvasEncapsulation(d2dFactory,
                                               new SharpDX.Direct3D10.Texture2D(d3dDevice, textureDescription),
                                               targetProperties);

                bitmap = T_dxUtilities.BitmapToBitmap(fast.Target, Context.Selection as System.Drawing.Bitmap);
                try
                {
                    fastselection.Target.BeginDraw();
                    fastselection.Target.DrawBitmap(bitmap, 1.0f, BitmapInterpolationMode.NearestNeighbor);
                }
                finally
                {
                    (bitmap as IDisposable)?.Dispose()  ;
                }
            }
            else
                fastselection = fast;

            if (Context.Charts != null)
            {
                fastcharts = new T_CanvasEncapsulation(d2dFactory,
                                                         new SharpDX.Direct3D10.Texture2D(d3dDevice, textureDescription),
                                                         targetProperties);
                bitmap = T_dxUtilities.BitmapToBitmap(fast.Target, Context.Charts as System.Drawing.Bitmap);
                try
                {
                    fastcharts.Target.BeginDraw();
                    fastcharts.Target.DrawBitmap(bitmap, 1.0f, BitmapInterpolationMode.NearestNeighbor);
                }
                finally
                {
                    (bitmap as IDisposable)?.Dispose()  ;
                }
            }
            else
                fastcharts = fast;

            if (Context.Labels != null)
            {
                fastlabels = new T_CanvasEncapsulation(d2dFactory,
                                                         new SharpDX.Direct3D10.Texture2D(d3dDevice, textureDescription),
                                                         targetProperties);
                bitmap = T_dxUtilities.BitmapToBitmap(fast.Target, Context.Labels as System.Drawing.Bitmap);
                try
                {
                    fastlabels.Target.BeginDraw();
                    fastlabels.Target.DrawBitmap(bitmap, 1.0f, BitmapInterpolationMode.NearestNeighbor);
                }
                finally
                {
                    (bitmap as IDisposable)?.Dispose()  ;
                }
            }
            else
                fastlabels = fast;
        }

        /// <summary>
        /// Call after all renderings and releases buffers to a device.
        /// </summary>
        override public void AfterDraw()
        {
            Object obj;

            // Ends a frame. Each separate layer ends its drawing, is copied back into its
            // System.Drawing bitmap and is freed. Aliases of fast are just set to null. The base
            // canvas is ended and copied last, and it stays allocated for the next BeforeDraw.
            if (Context.Charts != null)
            {
                fastcharts.Target.EndDraw();
                T_dxUtilities.Texture2DAsBitmap(fastcharts.Texture, Context.Charts as System.Drawing.Bitmap);

                obj = fastcharts;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                fastcharts = (T_CanvasEncapsulation)obj;
            }
            else
                fastcharts = null;

            if (Context.Labels != null)
            {
                fastlabels.Target.EndDraw();
                T_dxUtilities.Texture2DAsBitmap(fastlabels.Texture, Context.Labels as System.Drawing.Bitmap);

                obj = fastlabels;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                fastlabels = (T_CanvasEncapsulation)obj;
            }
            else
                fastlabels = null;

            if (Context.Selection != null)
            {
                fastselection.Target.EndDraw();
                T_dxUtilities.Texture2DAsBitmap(fastselection.Texture, Context.Selection as System.Drawing.Bitmap);

                obj = fastselection;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                fastselection = (T_CanvasEncapsulation)obj;
            }
            else
                fastselection = null;

            // This EndDraw pairs with the BeginDraw in BeforeDraw, or with the one Flush issues
            // again.
            fast.Target.EndDraw();
            T_dxUtilities.Texture2DAsBitmap(fast.Texture, Context.BaseMap as System.Drawing.Bitmap);
        }

        /// <summary>
        /// Inform renderer that all further renderings will be transparent.
        /// After LockTransparent all renderings will be alpha-blended with the canvas.
        /// </summary>
        /// <param name="_transparency">
        /// transparency value in percentage
        /// </param>
        override public void LockTransparent(int _transparency)
        {
            // A value of 100 creates no layer, so later drawing goes straight to the normal
            // canvas.
            if (_transparency == 100)
                return;

            // The layer is a new full-size texture, cleared to fully transparent, and its drawing
            // begins now. RenderShape and RenderBitmap use it until UnlockTransparent.
            fasttransparency = new T_CanvasEncapsulation(d2dFactory,
                                                           new SharpDX.Direct3D10.Texture2D(d3dDevice, textureDescription),
                                                           targetProperties);

            fasttransparency.transparency = _transparency;
            fasttransparency.Target.BeginDraw();
            fasttransparency.Target.Clear(new SharpDX.Color4(0f,0f,0f,0f));
        }

        /// <summary>
        /// Inform renderer that all further renderings will be no longer transparent.
        /// </summary>
        override public void UnlockTransparent()
        {
            // Does nothing if LockTransparent created no layer. Otherwise the layer's drawing is
            // ended before drawTransparent reads its pixels, and the layer is then freed.
            if ((fasttransparency != null))
            {
                fasttransparency.Target.EndDraw();
                drawTransparent();

                Object obj;
                obj = fasttransparency;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                fasttransparency = (T_CanvasEncapsulation)obj;
            }
        }
    
        /// <summary>
        /// Render passed shape.
        /// </summary>
        /// <param name="_shp">
        /// shape to be rendered.
        /// </param>
        /// <param name="_selectionOnly">
        /// if true, then shape will be rendered as selected even if _shp.selected property
        /// is false.
        /// </param>
        /// <param name="_outlineMode">
        /// rendering mode
        /// </param>
        override public void RenderShape(Object    _shp,
                                         bool      _selectionOnly = false ,
                                         DRAROVEL_RendererMultipassMode
                                                   _outlineMode =
                                                                 DRAROVEL_RendererMultipassMode.Single
                                        )
        {
            // Renders without a separate source, so getShapeOrigin anchors fills at (0,0).
            RenderShape(_shp, null, _selectionOnly, _outlineMode);
        }
        
        /// <summary>
        /// Render passed shape.
        /// </summary>
        /// <param name="_shp">
        /// shape to be rendered.
        /// </param>
        /// <param name="_source">
        /// source shape.
        /// </param>
        /// <param name="_selectionOnly">
        /// if true, then shape will be rendered as selected even if _shp.selected property
        /// is false.
        /// </param>
        /// <param name="_outlineMode">
        /// rendering mode
        /// </param>
        override public void RenderShape(Object _shp,
                                         Object _source,
                                         bool _selectionOnly = false,
                                         DRAROVEL_RendererMultipassMode _outlineMode = DRAROVEL_RendererMultipassMode.Single
                                        )

        {
            // A null shape draws nothing and does not touch fastcanvas.
            if (_shp == null)
                return;

            // The canvas is chosen in priority order: the editor view in outline mode, then an
            // active transparency layer, then the base canvas. The previous canvas is restored in
            // finally, which keeps nested calls from renderComplex correct.
            T_CanvasEncapsulation canvas_store = fastcanvas;

            if (fast_outline)
                fastcanvas = fastview;
            else if (fasttransparency != null)
                fastcanvas = fasttransparency;
            else
                fastcanvas = fast;
            try
            {
                // Dispatch is by ShapeType. Types not listed here draw nothing.
                switch ((_shp as DRAROVEL_Shape).ShapeType)
                {
                    case DRAROVEL_ShapeType.Point:
                        renderPoint(_shp as DRAROVEL_ShapePoint, _source as DRAROVEL_ShapePoint, _selectionOnly);
                        break;
                    case DRAROVEL_ShapeType.MultiPoint:
                        renderMultiPoint(_shp as DRAROVEL_ShapeMultiPoint, _source as DRAROVEL_ShapeMultiPoint, _selectionOnly);
                        break;
                    case DRAROVEL_ShapeType.Arc:
                        renderArc(_shp as DRAROVEL_ShapeArc, _source as DRAROVEL_ShapeArc, _selectionOnly, _outlineMode);
                        break;
                    case DRAROVEL_ShapeType.Polygon:
                        renderPolygon(_shp as DRAROVEL_ShapePolygon, _source as DRAROVEL_ShapePolygon, _selectionOnly);
                        break;
                    // MultiPatch is drawn through the polygon path, with a cast to
                    // DRAROVEL_ShapePolygon.
                    case DRAROVEL_ShapeType.MultiPatch:
                        renderPolygon(_shp as DRAROVEL_ShapePolygon, _source as DRAROVEL_ShapePolygon, _selectionOnly);
                        break;
                    case DRAROVEL_ShapeType.Complex:
                        renderComplex(_shp as DRAROVEL_ShapeComplex, _source as DRAROVEL_ShapeComplex, _selectionOnly, _outlineMode);
                        break;
                }
            }
            finally
            {
                fastcanvas = canvas_store;
            }
        }

        /// <summary>
        /// Draw label of the passed shape.
        /// </summary>
        /// <param name="_shp">
        /// shape to process
        /// </param>
        override public void RenderLabel(Object _shp)
        {
            // Labels are drawn on fastlabels, which BeforeDraw assigns, so labels must be rendered
            // between BeforeDraw and AfterDraw.
            T_CanvasEncapsulation canvas_store = fastcanvas;

            fastcanvas = fastlabels;
            try
            {
                switch ((_shp as DRAROVEL_Shape).ShapeType)
                {
                    // Arcs get line-following labels; every other listed type is labelled at a
                    // single point.
                    case DRAROVEL_ShapeType.Point: 
                        renderLabelAtPoint((_shp as DRAROVEL_Shape));
                        break;
                    case DRAROVEL_ShapeType.MultiPoint: 
                        renderLabelAtPoint((_shp as DRAROVEL_Shape));
                        break;
                    case DRAROVEL_ShapeType.Arc: 
                        renderArcLabel((_shp as DRAROVEL_Shape));
                        break;
                    case DRAROVEL_ShapeType.Polygon: 
                        renderLabelAtPoint((_shp as DRAROVEL_Shape));
                        break;
                    case DRAROVEL_ShapeType.MultiPatch: 
                        renderLabelAtPoint((_shp as DRAROVEL_Shape));
                        break;
                    case DRAROVEL_ShapeType.Complex: 
                        renderLabelAtPoint((_shp as DRAROVEL_Shape));
                        break;
                }
            }
            finally
            {
                fastcanvas = canvas_store;
            }
        }
        
        /// <summary>
        /// Draw chart of the passed shape.
        /// </summary>
        /// <param name="_shp">
        /// shape to process
        /// </param>
        override public void RenderChart(Object _shp)
        {
            // Chart drawing runs with fastcharts as the current canvas, and the previous canvas is
            // restored even if pn8 throws.
            T_CanvasEncapsulation canvas_store = fastcanvas;

            fastcanvas = fastcharts;
            try
            {
                pn8((_shp as DRAROVEL_Shape));
            }
            finally
            {
                fastcanvas = canvas_store;
            }
        }
        
        /// <summary>
        /// Fast rendering of passed shape - thick line or simple point.
        /// </summary>
        /// <param name="_shp">
        /// shape to be rendered.
        /// </param>
        override public void RenderShapeFlashed(Object _shp)
        {
            // Forces selection rendering. For a point shape drawPoint then skips the normal marker
            // and draws only the selection box; multipoints, arcs and polygons draw their normal
            // rendering as well as the selection.
            RenderShape(_shp, true, DRAROVEL_RendererMultipassMode.Single);
        }

        /// <summary>
        /// Start bitmap rendering.
        /// </summary>
        /// <returns>
        /// rendering handle or NIL
        /// </returns>
        override public Object RenderBitmapBegin()
        {
            // No handle is created; RenderBitmap draws directly and does not read the handle.
            Object result = default;
    
            return result;
        }

        /// <summary>
        /// End bitmap rendering
        /// </summary>
        /// <param name="_handle">
        /// rendering handle
        /// </param>
        override public void RenderBitmapEnd(Object _handle)
        {
        }

        /// <summary>
        /// Render edited shape..
        /// </summary>
        /// <param name="_context">
        /// current drawing context (depends on renderer -
        /// TCanvas handle in VCL, TImage.Picture.Graphics in .NET)
        /// </param>
        override public void RenderEditor(Object  _context)
        {
            // The editor draws only when a viewer is attached and editing is in progress. The
            // edited shape's layer is pointed at this renderer before renderEditedShape runs.
            if ((Viewer != null) && Viewer.Editor.InEdit)
            {
                if (Viewer.Editor.CurrentShape != null)
                    (Viewer.Editor.CurrentShape as DRAROVEL_Shape).Layer.Renderer = this;
                
                renderEditedShape(_context as System.Drawing.Graphics, Viewer.Editor.CurrentShape as DRAROVEL_Shape);
            }
        }
        
        /// <summary>
        /// Paint extra events.
        /// </summary>
        /// <param name="_sender">
        /// object generating the event
        /// </param>
        /// <param name="_context">
        /// current drawing context (depends on renderer -
        /// TCanvas handle in VCL, TImage.Picture.Graphics in .NET)
        /// </param>
        /// <param name="_event">
        /// callback function
        /// </param>
        override public void PaintExtra(Object              _sender,
                                        Object              _context,
                                        DRAROVEL_RendererEvent  _event)
        {
            T_CanvasEncapsulation fast_store, canvas_store;

            // A null event, or a zero width or height, draws nothing and creates no canvas.
            if (_event != null)
            {
                if (Width == 0 || Height == 0)
                    return;

                // Both fast and fastcanvas are stored, because both are replaced while the
                // callback runs and both are restored afterwards.
                fast_store = fast;
                canvas_store = fastcanvas;

                beginExtraView();
                try
                {
                    // fast is pointed at the new extra canvas, so a RenderShape call from the
                    // handler, which picks fast when no layer is active, also draws into the extra
                    // canvas.
                    fast = fastcanvas;
                    _event(_sender, new DRAROVEL_RendererEventArgs(this, DRAROVEL_DrawMode.All));
                }
                finally
                {
                    // The extra canvas is composited onto _context and freed before the stored
                    // canvases are put back.
                    endExtraView(_context);
                    fast = fast_store;
                    fastcanvas = canvas_store;
                }
            }
        }

        /// <summary>
        /// Update graphical content (will redraw the whole even partially resized area).
        /// </summary>
        override public void Update()
        {
            // n/a
        }

        /// <summary>
        /// Flush bitmap to the rendering surface.
        /// </summary>
        override public void Flush()
        {
            // Ends and copies the base canvas mid-frame so the base map bitmap is up to date, then
            // begins drawing again. It must only be called between BeforeDraw and AfterDraw.
            fast.Target.EndDraw();

            T_dxUtilities.Texture2DAsBitmap(fast.Texture, Context.BaseMap as System.Drawing.Bitmap);

            fast.Target.BeginDraw();
        }

        /// <summary>
        /// Render a bitmap on rendering context.
        /// </summary>
        /// <param name="_handle">
        /// rendering handle
        /// </param>
        /// <param name="_bmp">
        /// bitmap buffer
        /// </param>
        /// <param name="_size">
        /// dimension of a buffer
        /// </param>
        /// <param name="_dst">
        /// extent of rendering
        /// </param>
        /// <param name="_format">
        /// buffer format
        /// </param>
        /// <param name="_order">
        /// lines order
        /// </param>
        override public void RenderBitmap(Object                   _handle,
                                          int[]                    _bmp,
                                          System.Drawing.Point     _size,
                                          System.Drawing.Rectangle _dst,
                                          DRAROVEL_BitmapFormat        _format,
                                          DRAROVEL_BitmapLinesOrder    _order
                                         )
        {
            // A pixel buffer is drawn into the transparency layer when one is active, otherwise
            // onto the current canvas.
            T_CanvasEncapsulation fastSelect;
            if(fasttransparency != null)
            {
                fastSelect = fasttransparency;
            }
            else
            {
                fastSelect = fastcanvas;
            }
            // The buffer becomes a Direct2D bitmap of _size, drawn scaled into _dst with
            // nearest-neighbour sampling, and is disposed after the draw.
            SharpDX.Direct2D1.Bitmap bitmap = T_dxUtilities.CreateBitmap(fastSelect.Target, _size, _bmp, true);

            try
            {
                fastSelect.Target.DrawBitmap(bitmap,
                    new RectangleF(_dst.X, _dst.Y, _dst.Width, _dst.Height), 1, BitmapInterpolationMode.NearestNeighbor);
            }
            finally
            {
                (bitmap as IDisposable)?.Dispose();
            }
        }
        
        /// <summary>
        /// Render a bitmap on rendering context.
        /// </summary>
        /// <param name="_handle">
        /// rendering handle
        /// </param>
        /// <param name="_bmp">
        /// bitmap object
        /// </param>
        /// <param name="_dst">
        /// rendered rectangle
        /// </param>
        /// <param name="_antialias">
        /// antialias flag
        /// </param>
        override public void RenderBitmap(Object _handle, DRAROVEL_Bitmap _bmp, System.Drawing.Rectangle _dst, bool _antialias)
        {
        
            #pragma warning disable 219
            T_CanvasEncapsulation fast_store  ;
            #pragma warning restore 219
            int[]                   bmp         ;

            bmp = null        ;
            // fastcanvas is replaced only when it is null, choosing the transparency layer or the
            // base canvas. The previous value is restored in finally.
            fast_store       = fastcanvas          ;

            if(fastcanvas == null)
            {
                if (fasttransparency != null)
                    fastcanvas = fasttransparency;
                else
                    fastcanvas = fast;
            }
            try
            {
                // The pixels are locked into an int array, copied into a Direct2D bitmap of the
                // source size and drawn scaled into _dst.
                _bmp.LockPixels(ref bmp);
                SharpDX.Direct2D1.Bitmap bitmap = T_dxUtilities.CreateBitmap(fastcanvas.Target, LorlaRel.RTL.__Global.Point(_bmp.Width, _bmp.Height), bmp, true);
                try
                {
                    fastcanvas.Target.DrawBitmap(bitmap,
                            new RectangleF(_dst.X, _dst.Y, _dst.Width, _dst.Height), 1, BitmapInterpolationMode.NearestNeighbor);
                }
                finally { (bitmap as IDisposable)?.Dispose(); }

                _bmp.UnlockPixels();
            }
            finally
            {
                fastcanvas = fast_store;
            }
        }
       
        /// <summary>
        /// Returns object supported by renderer.
        /// </summary>
        /// <returns>
        /// object: TCanvas for VCL, System.Drawing.Graphics fro .NET
        /// </returns>
        override public Object CanvasNative()
        {
            // Returns the render target of whichever canvas is current, so the result changes with
            // every canvas swap.
            return fastcanvas.Target;
        }

        /// <summary>
        /// Get font metrics.
        /// </summary>
        /// <param name="_break_char">
        /// common break char
        /// </param>
        /// <param name="_height">
        /// font height
        /// </param>
        /// <param name="_ascent">
        /// font ascent
        /// </param>
        /// <param name="_true_type">
        /// true if true type font
        /// </param>
        override public void CanvasFontMetrics(ref char     _break_char,
                                               ref int      _height,
                                               ref int      _ascent,
                                               ref bool     _true_type )
        {
            // The font size is converted from points to pixels as size * PPI / 72. Example: 12
            // points at 96 PPI gives 16 pixels.
            T_dxFont fnt = new T_dxFont(fastcanvas.Target, brushCache as T_dxBrushCache,
                                        fastcanvas.Font.Color,
                                        DRAROVEL_BrushStyle.Solid,
                                        null,
                                        fastcanvas.Font.Name,
                                        (float)(fastcanvas.Font.Size * PPI / 72.0),
                                        fastcanvas.Font.Style);

            TextFormat tf = new TextFormat(writeFactory, fnt.Name, fnt.DXFontWeight, fnt.DXFontStyle, fnt.Size);

            // The break character is always a space, and _true_type is always set to true.
            _break_char = ' ';

            // The ascent is taken as the layout height of "Y", and the full height as that of
            // "Yy". Both are laid out in a box ten times the font size.
            TextLayout tl = new TextLayout(writeFactory, "Y", tf, fnt.Size * 10, fnt.Size * 10);
            _ascent = Convert.ToInt32(tl.Metrics.Height);

            tl = new TextLayout(writeFactory, "Yy", tf, fnt.Size * 10, fnt.Size * 10);
            _height = Convert.ToInt32(tl.Metrics.Height);

            _true_type = true;
            object obj = fnt;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fnt = (T_dxFont)obj;
        }

        /// <summary>
        /// Get height for the given text. Also calculates the centers of the given
        /// text in horizontal and vertical axis.
        /// </summary>
        /// <param name="_text">
        /// text to measure
        /// </param>
        /// <returns>
        ///  height of a text
        /// </returns>
        override public System.Drawing.Point CanvasTextExtent(string _text)
        {
            // Measures text with the current canvas font and returns the width including trailing
            // spaces plus one, and the height. Convert.ToInt32 rounds to the nearest integer.
            // Example: a measured width of 30.4 becomes 31.
            T_dxFont fnt = new T_dxFont(fastcanvas.Target, brushCache as T_dxBrushCache,
                                        fastcanvas.Font.Color,
                                        DRAROVEL_BrushStyle.Solid,
                                        null,
                                        fastcanvas.Font.Name,
                                        (float)(fastcanvas.Font.Size * PPI / 72.0),
                                        fastcanvas.Font.Style);

            TextFormat tf = new TextFormat(writeFactory, fnt.Name, fnt.DXFontWeight, fnt.DXFontStyle, fnt.Size);
            // The layout box is the text length times the font size on each side. Example: "abc"
            // at 16 pixels gets a 48x48 box.
            TextLayout tl = new TextLayout(writeFactory, _text, tf, _text.Length*fnt.Size, _text.Length*fnt.Size);

            // Underline and strike-through are applied to the layout so the measured size matches
            // what CanvasDrawText draws.
            if((DRAROVEL_FontStyle.Underline & fastcanvas.Font.Style) != 0)
                tl.SetUnderline(true, new SharpDX.DirectWrite.TextRange(0, _text.Length));

            if((DRAROVEL_FontStyle.StrikeOut & fastcanvas.Font.Style) != 0)
                tl.SetStrikethrough(true, new SharpDX.DirectWrite.TextRange(0, _text.Length));

            System.Drawing.Point result ;
            TextMetrics tm = tl.Metrics;
            result = new System.Drawing.Point(Convert.ToInt32(tm.WidthIncludingTrailingWhitespace + 1), Convert.ToInt32(tl.Metrics.Height));

            tl.Dispose();
            tf.Dispose();
            object obj = fnt;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fnt = (T_dxFont)obj;

            return result;
        }
        
        /// <summary>
        /// Draw text on rendering context.
        /// </summary>
        /// <param name="_rect">
        /// text rectangle
        /// </param>
        /// <param name="_text">
        /// text to draw
        /// </param>
        override public void CanvasDrawText( System.Drawing.Rectangle _rect , string _text )
        {
            // Draws text in the current canvas font and font colour, laid out inside the
            // rectangle's size and anchored at its top-left corner.
            T_dxFont fnt = new T_dxFont(  fastcanvas.Target, brushCache as T_dxBrushCache,
                                          fastcanvas.Font.Color                   ,
                                          DRAROVEL_BrushStyle.Solid                   ,
                                          null                                    ,
                                          fastcanvas.Font.Name                    ,
                                          (float)(fastcanvas.Font.Size * PPI / 72.0),
                                          fastcanvas.Font.Style                     );

            TextFormat tf = new TextFormat(writeFactory, fnt.Name, fnt.DXFontWeight, fnt.DXFontStyle, fnt.Size);
            TextLayout tl = new TextLayout(writeFactory, _text, tf, _rect.Width, _rect.Height);

            if((DRAROVEL_FontStyle.Underline & fastcanvas.Font.Style) != 0)
                tl.SetUnderline(true, new SharpDX.DirectWrite.TextRange(0, _text.Length));

            if((DRAROVEL_FontStyle.StrikeOut & fastcanvas.Font.Style) != 0)
                tl.SetStrikethrough(true, new SharpDX.DirectWrite.TextRange(0, _text.Length));

            // NoSnap leaves glyphs at their exact positions instead of snapping them to whole
            // pixels.
            fastcanvas.Target.DrawTextLayout(new Vector2(_rect.X, _rect.Y),
                                             tl, fnt.DXBrush,
                                             DrawTextOptions.NoSnap);

            tl.Dispose();
            tf.Dispose();
            object obj = fnt;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            fnt = (T_dxFont)obj;
        }
        
        /// <summary>
        /// Draw line on rendering context.
        /// </summary>
        /// <param name="_x1">
        /// first point x coordinate
        /// </param>
        /// <param name="_y1">
        /// first point y coordinate
        /// </param>
        /// <param name="_x2">
        /// second point x coordinate
        /// </param>
        /// <param name="_y2">
        /// second point y coordinate
        /// </param>
        override public void CanvasDrawLine( int _x1 , int _y1 , int _x2 , int _y2 )
        {
            // A Direct2D pen is built from the current canvas pen for this single line and freed
            // afterwards.
            T_dxPen pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                                      fastcanvas.Pen);
            
            fastcanvas.Target.DrawLine(new Vector2(_x1, _y1), new Vector2(_x2, _y2),
                                       pen.DXBrush, pen.Width, pen.DXStrokeStyle);

            object obj = pen;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            pen = (T_dxPen)obj;
        }
        
        /// <summary>
        /// Draw polyline on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        override public void CanvasDrawPolyLine(System.Drawing.Point[] _points)
        {
            // The single-run overloads wrap the point count in a one-element parts array. A null
            // array yields one part of zero points.
            CanvasDrawPolyLine(_points, new int[] { ( _points != null ? _points.Length : 0 ) });
        }
        
        /// <summary>
        /// Draw polyline on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        override public void CanvasDrawPolyLine(DRAROVEL_Point[] _points)
        {
            CanvasDrawPolyLine(_points, new int[] { ( _points != null ? _points.Length : 0 ) });
        }
        
        /// <summary>
        /// Draw polyline on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        /// <param name="_count">
        /// number of points
        /// </param>
        override public void CanvasDrawPolyLine(System.Drawing.Point[] _points, int _count)
        {
            CanvasDrawPolyLine(_points, new int[] { _count });
        }
        
        /// <summary>
        /// Draw polyline on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        /// <param name="_count">
        /// number of points
        /// </param>
        override public void CanvasDrawPolyLine(DRAROVEL_Point[] _points, int _count)
        {
            CanvasDrawPolyLine(_points, new int[] { _count });
        }
        
        /// <summary>
        /// Draw multipart polyline on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        /// <param name="_parts">
        /// number of parts
        /// </param>
        override public void CanvasDrawPolyLine(System.Drawing.Point[] _points, int[] _parts)
        {
            // Strokes a multipart polyline in which _parts holds the point count of each part and
            // the parts lie back to back in _points. Each part becomes an open figure that starts
            // at its first point. Later points are added only when they differ from the point
            // before them in the input.
            Vector2[] points = null;
            SharpDX.Direct2D1.PathGeometry path;
            T_dxPen pen;

            int point_first, count_new;
            int part = 0;

            path = new PathGeometry(d2dFactory);

            GeometrySink gs = path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
                if (_parts != null)
            {
                    for (int i = 0; i < _parts.Length; i++)
                {
                    count_new = _parts[i];
                        // The buffer is sized to the part's count and trimmed to the number of
                        // points kept.
                        System.Array.Resize(ref points, count_new);
                    point_first = 0;
                        // part becomes the index of the part's first point, the sum of the earlier
                        // counts. Example: parts {3, 2} give offsets 0 and 3.
                        partOffsetPolyLine(ref part, i, _parts);
                        for (int m = part+1; m < part+_parts[i]; m++)
                    {
                            // Each point is compared with its input predecessor, not with the last
                            // point kept.
                            if (_points[m].X == _points[m - 1].X && _points[m].Y == _points[m - 1].Y)
                            continue;

                            points[point_first] = new Vector2(_points[m].X, _points[m].Y);
                            point_first++;
                        }
                        // A part whose later points all repeat their predecessors adds no figure.
                        if (point_first < 1)
                        continue;

                    System.Array.Resize(ref points, point_first);
                        gs.BeginFigure(new Vector2(_points[part].X, _points[part].Y), FigureBegin.Filled);
                    gs.AddLines(points);
                    gs.EndFigure(FigureEnd.Open);
                }
            }
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }

            // The whole path is stroked once with a pen built from the current canvas pen.
            pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache, fastcanvas.Pen);
            fastcanvas.Target.DrawGeometry(path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

            object obj = pen;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            pen = (T_dxPen)obj;
            path.Dispose();
        }
        
        /// <summary>
        /// Draw multipart polyline on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        /// <param name="_parts">
        /// number of parts
        /// </param>
        override public void CanvasDrawPolyLine(DRAROVEL_Point[] _points, int[] _parts)
        {
            // Same as the Point overload, with coordinates converted to float and the offsets from
            // partOffsetPolyLineEx.
            Vector2[] points = null;
            SharpDX.Direct2D1.PathGeometry path;
            T_dxPen pen;

            int point_first, count_new;
            int part = 0;

            path = new SharpDX.Direct2D1.PathGeometry(d2dFactory);

            GeometrySink gs = path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
                if (_parts != null)
            {
                    for (int i = 0; i < _parts.Length; i++)
                {
                    count_new = _parts[i];
                        System.Array.Resize(ref points, count_new);
                    point_first = 0;
                        partOffsetPolyLineEx(ref part, i, _parts);

                        for (int m=part+1; m<part+_parts[i]; m++)
                    {
                            if (_points[m].X == _points[m - 1].X && _points[m].Y == _points[m - 1].Y)
                            continue;

                            points[point_first] = new Vector2((float)_points[m].X, (float)_points[m].Y);
                            point_first++;
                        }
                        if (point_first < 1)
                        continue;

                    System.Array.Resize(ref points, point_first);
                        gs.BeginFigure(new Vector2((float)_points[part].X, (float)_points[part].Y), FigureBegin.Filled);
                    gs.AddLines(points);
                    gs.EndFigure(FigureEnd.Open);
                }
            }
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }

            pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache, fastcanvas.Pen);
            fastcanvas.Target.DrawGeometry(path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

            object obj = pen;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            pen = (T_dxPen)obj;
            path.Dispose();
        }
        
        /// <summary>
        /// Draw rectangle on rendering context.
        /// </summary>
        /// <param name="_rect">
        /// rectangle
        /// </param>
        override public void CanvasDrawRectangle(System.Drawing.Rectangle _rect)
        {
            // Fills the rectangle unless the brush style is Clear, then strokes it unless the pen
            // is Clear or zero width.
            RectangleF me = new RectangleF(_rect.X, _rect.Y, _rect.Width, _rect.Height) ;
            object obj;
            if (fastcanvas.Brush.Style != DRAROVEL_BrushStyle.Clear)
            {
                T_dxBrush brush = new T_dxBrush(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Brush);

                fastcanvas.Target.FillRectangle(me, brush.DXBrush);

                obj = brush;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                brush = (T_dxBrush)obj;
            }

            if ((fastcanvas.Pen.Style != DRAROVEL_PenStyle.Clear) && (fastcanvas.Pen.Width != 0))
            {
                // The stroke pen is always solid with square caps and mitred joins, whatever the
                // canvas pen's caps and joins are.
                T_dxPen pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Pen.Color, DRAROVEL_BrushStyle.Solid, null, DRAROVEL_LineCap.Square, DRAROVEL_LineJoin.Miter,
                   (float)fastcanvas.Pen.Width, fastcanvas.Pen.Style);

                fastcanvas.Target.DrawRectangle(me, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                obj = pen;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                pen = (T_dxPen)obj;
            }
        }
        
        /// <summary>
        /// Draw ellipse on rendering context.
        /// </summary>
        /// <param name="_x">
        /// upper left corner x coordinate
        /// </param>
        /// <param name="_y">
        /// upper left corner y coordinate
        /// </param>
        /// <param name="_width">
        /// width of the ellipse
        /// </param>
        /// <param name="_height">
        /// height of the ellipse
        /// </param>
        override public void CanvasDrawEllipse(int _x, int _y,int _width, int _height)
        {
            // _x and _y are the top-left corner here and are converted to the centre. Example:
            // (10, 20, 30, 40) gives centre (25, 40) with radii 15 and 20.
            Ellipse ellipse = new Ellipse(new Vector2((float)(_x + (double)_width / 2), (float)(_y + (double)_height / 2)),
                                                 (float)((double)_width / 2),(float)((double)_height / 2));
            object obj;
            if (fastcanvas.Brush.Style != DRAROVEL_BrushStyle.Clear)
            {
                T_dxBrush brush = new T_dxBrush(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Brush);

                fastcanvas.Target.FillEllipse(ellipse, brush.DXBrush);

                obj = brush;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                brush = (T_dxBrush)obj;
            }

            if ((fastcanvas.Pen.Style != DRAROVEL_PenStyle.Clear) && (fastcanvas.Pen.Width != 0))
            {
                T_dxPen pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Pen);

                fastcanvas.Target.DrawEllipse(ellipse, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                obj = pen;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                pen = (T_dxPen)obj;
            }
        }
        
        /// <summary>
        /// Draw pie on rendering context.
        /// </summary>
        /// <param name="_angle_0">
        /// begin angle
        /// </param>
        /// <param name="_angle_1">
        /// end angle
        /// </param>
        /// <param name="_radius">
        /// redius
        /// </param>
        /// <param name="_origin_x">
        /// origin absciss
        /// </param>
        /// <param name="_origin_y">
        /// origin ordinate
        /// </param>
        override public void CanvasDrawPie( double _angle_0,
                                            double _angle_1,
                                            int _radius,
                                            int _origin_x,
                                            int _origin_y)
        {
            // Draws a filled wedge from the origin. Angles are in radians measured clockwise from
            // straight up, because x uses sine and y subtracts cosine. _radius is used as a
            // diameter, so points lie half of it from the origin.
            Vector2[] points = null;
            PathGeometry path;
            T_dxBrush brush;
            T_dxPen pen;
            object obj;

            // Example: _radius 15 gives 7.5, which Convert.ToInt32 rounds to the even value 8.
            int radh = Convert.ToInt32((double)_radius/(double)2);
            double x, y, step;
            int i, j;
            double Sweep_angle = _angle_1 - _angle_0;
            // A sweep of a full turn or more is drawn as a circle with diameter _radius.
            if (Sweep_angle >= 2*System.Math.PI)
            {
                // Draw a simple circle instead of complicated arc
                CanvasDrawEllipse(_origin_x-radh, _origin_y-radh, _radius, _radius);
                return;
            }
            // number of line segments for arc
            j = Convert.ToInt32(_angle_1/(System.Math.PI/18 ))+2;

            // ensure minimum resolution
            j = System.Math.Max(4, j);

            System.Array.Resize(ref points, j);
            // The step spreads the points evenly from the start to the end angle. Example: a sweep
            // of pi/2 with 11 points gives 10 steps of 9 degrees.
            step = Sweep_angle/(j-1);
            for (i=0; i<=j-1; i++)
            {
                x = _origin_x + radh*System.Math.Sin(_angle_0 + i*step);
                y = _origin_y - radh*System.Math.Cos(_angle_0 + i*step);

                points[i] = new Vector2((float)x,(float)y);
            }
            path = new SharpDX.Direct2D1.PathGeometry(d2dFactory);
            
            GeometrySink gs = path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
                // The figure starts at the origin and closes back to it, which turns the arc into
                // a wedge.
                gs.BeginFigure(new Vector2(_origin_x, _origin_y), FigureBegin.Filled);
                gs.AddLines(points);
                gs.EndFigure(FigureEnd.Closed);
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }

            // As in the other filled shapes, the fill depends on the brush style and the stroke on
            // the pen style and width.
            if (fastcanvas.Brush.Style != DRAROVEL_BrushStyle.Clear)
            {
                brush = new T_dxBrush(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Brush);

                fastcanvas.Target.FillGeometry(path, brush.DXBrush);

                obj = brush;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                brush = (T_dxBrush)obj;
            }

            if ((fastcanvas.Pen.Style != DRAROVEL_PenStyle.Clear) && (fastcanvas.Pen.Width != 0))
            {
                pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Pen);

                fastcanvas.Target.DrawGeometry(path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                obj = pen;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                pen = (T_dxPen)obj;
            }

            path.Dispose();
        }

        /// <summary>
        /// Draw polygon on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polygon
        /// </param>
        override public void CanvasDrawPolygon(System.Drawing.Point[] _points)
        {
            // These overloads normalise to a parts array, as the polyline overloads do.
            CanvasDrawPolygon(_points, new int[] { (_points != null ? _points.Length : 0) });
        }
        
        /// <summary>
        /// Draw polygon on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polygon
        /// </param>
        override public void CanvasDrawPolygon(DRAROVEL_Point[] _points)
        {
            CanvasDrawPolygon(_points, new int[] { ( _points != null ? _points.Length : 0 ) });
        }
        
        /// <summary>
        /// Draw polygon on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polygon
        /// </param>
        /// <param name="_count">
        /// number of points
        /// </param>
        override public void CanvasDrawPolygon(System.Drawing.Point[] _points, int _count)
        {
            CanvasDrawPolygon(_points, new int[] {_count});
        }
        
        /// <summary>
        /// Draw polygon on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polygon
        /// </param>
        /// <param name="_count">
        /// number of points
        /// </param>
        override public void CanvasDrawPolygon(DRAROVEL_Point[] _points, int _count)
        {
            CanvasDrawPolygon(_points, new int[] { _count });
        }
        
        /// <summary>
        /// Draw multipart polygon on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        /// <param name="_parts">
        /// number of parts
        /// </param>
        override public void CanvasDrawPolygon(System.Drawing.Point[] _points, int[] _parts)
        {
            // Same part handling as CanvasDrawPolyLine, but the figures are closed, filled with
            // the winding rule and then stroked. A part needs at least two points after its first
            // that differ from their predecessors, which means at least a triangle.
            Vector2[] points = null;
            SharpDX.Direct2D1.PathGeometry path;
            T_dxBrush brush;
            T_dxPen pen;
            object obj;

            int point_first, count_new;
            int part = 0;

            path = new SharpDX.Direct2D1.PathGeometry(d2dFactory);

            GeometrySink gs = path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
            if (_parts != null)
            {
                for (int i = 0; i < _parts.Length; i++)
                {
                    count_new = _parts[i];
                    System.Array.Resize(ref points, count_new);
                    point_first = 0;
                    partOffsetPolygon(ref part, i, _parts);
                    for (int m = part + 1; m < part + _parts[i]; m++)
                    {
                        if (_points[m].X == _points[m - 1].X && _points[m].Y == _points[m - 1].Y)
                            continue;

                        points[point_first] = new Vector2(_points[m].X, _points[m].Y);
                        point_first++;
                    }
                    if (point_first < 2)
                        continue;

                    System.Array.Resize(ref points, point_first);
                    gs.BeginFigure(new Vector2(_points[part].X, _points[part].Y), FigureBegin.Filled);
                    gs.AddLines(points);
                    gs.EndFigure(FigureEnd.Closed);
                }
            }
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }
            if (fastcanvas.Brush.Style != DRAROVEL_BrushStyle.Clear)
            {
                brush = new T_dxBrush(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Brush);

                fastcanvas.Target.FillGeometry(path, brush.DXBrush);

                obj = brush;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                brush = (T_dxBrush)obj;
            }

            if ((fastcanvas.Pen.Style != DRAROVEL_PenStyle.Clear) && (fastcanvas.Pen.Width != 0))
            {
                pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Pen);

                fastcanvas.Target.DrawGeometry(path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                obj = pen;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                pen = (T_dxPen)obj;
            }

            path.Dispose();
        }
        
        /// <summary>
        /// Draw multipart polygon on rendering context.
        /// </summary>
        /// <param name="_points">
        /// points of a polyline
        /// </param>
        /// <param name="_parts">
        /// number of parts
        /// </param>
        override public void CanvasDrawPolygon(DRAROVEL_Point[] _points, int[] _parts)
        {
            // Same as the Point overload, with float conversion and the offsets from
            // partOffsetPolygonEx.
            Vector2[] points = null;
            SharpDX.Direct2D1.PathGeometry path;
            T_dxBrush brush;
            T_dxPen pen;
            object obj;

            int point_first, count_new;
            int part = 0;

            path = new SharpDX.Direct2D1.PathGeometry(d2dFactory);

            GeometrySink gs = path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
            if (_parts != null)
            {
                for (int i = 0; i < _parts.Length; i++)
                {
                    count_new = _parts[i];
                    System.Array.Resize(ref points, count_new);
                    point_first = 0;
                    partOffsetPolygonEx(ref part, i, _parts);

                    for (int m = part + 1; m < part + _parts[i]; m++)
                    {
                        if (_points[m].X == _points[m - 1].X && _points[m].Y == _points[m - 1].Y)
                            continue;

                        points[point_first] = new Vector2((float)_points[m].X, (float)_points[m].Y);
                        point_first++;
                    }
                    if (point_first < 2)
                        continue;

                    System.Array.Resize(ref points, point_first);
                    gs.BeginFigure(new Vector2((float)_points[part].X, (float)_points[part].Y), FigureBegin.Filled);
                    gs.AddLines(points);
                    gs.EndFigure(FigureEnd.Closed);
                }
            }
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }
            if (fastcanvas.Brush.Style != DRAROVEL_BrushStyle.Clear)
            {
                brush = new T_dxBrush(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Brush);

                fastcanvas.Target.FillGeometry(path, brush.DXBrush);

                obj = brush;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                brush = (T_dxBrush)obj;
            }

            if ((fastcanvas.Pen.Style != DRAROVEL_PenStyle.Clear) && (fastcanvas.Pen.Width != 0))
            {
                pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                    fastcanvas.Pen);

                fastcanvas.Target.DrawGeometry(path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                obj = pen;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                pen = (T_dxPen)obj;
            }

            path.Dispose();
        }
        
        /// <summary>
        /// Draw bitmap on rendering context using exact source format (for TAntiGrain).
        /// </summary>
        /// <param name="_bmp">
        /// bitmap
        /// </param>
        /// <param name="_size">
        /// dimension of a buffer
        /// </param>
        /// <param name="_dst">
        /// rendered rectangle
        /// </param>
        /// <param name="_format">
        /// buffer format
        /// </param>
        /// <param name="_order">
        /// lines order
        /// </param>
        override public void CanvasDrawBitmap(int[]                  _bmp,
                                              System.Drawing.Point           _size,
                                              System.Drawing.Rectangle       _dst,
                                              DRAROVEL_BitmapFormat       _format,
                                              DRAROVEL_BitmapLinesOrder   _order
                                             )
        {
            // Passes the buffer to RenderBitmap, with no handle.
            RenderBitmap(null, _bmp, _size, _dst, _format, _order);
        }
        
        /// <summary>
        /// Draw bitmap on rendering context.
        /// </summary>
        /// <param name="_bmp">
        /// bitmap
        /// </param>
        /// <param name="_dst">
        /// rendered rectangle
        /// </param>
        override public void CanvasDrawBitmap(DRAROVEL_Bitmap         _bmp,
                                              System.Drawing.Rectangle _dst
                                             )
        {
            // Passes the bitmap to the other RenderBitmap overload, with no handle.
            RenderBitmap(null, _bmp, _dst, true);
        }
        
        /// <summary>
        /// Set rotation of the rendering context around a given origin.
        /// </summary>
        /// <param name="_angle">
        /// rotation angle
        /// </param>
        /// <param name="_origin_x">
        /// origin absciss
        /// </param>
        /// <param name="_origin_y">
        /// origin ordinate
        /// </param>
        override public void CanvasSetTransformation(double         _angle,
                                                     int            _origin_x,
                                                     int            _origin_y)
        {
            // Rotates by _angle radians about the local origin, then translates that origin to
            // (_origin_x, _origin_y). A later draw at (x, y) lands at the origin plus (x, y)
            // rotated.
            SharpDX.Matrix3x2 mx;
            SharpDX.Matrix3x2.Rotation((float)_angle, out mx);

            mx.M31 = _origin_x;
            mx.M32 = _origin_y;

            // Only the current canvas is transformed. Swapping fastcanvas before
            // CanvasClearTransformation would leave the rotation on this canvas.
            fastcanvas.Target.Transform = mx;
        }

        /// <summary>
        /// Clear all rendering settings made with LorlaRel_RENNORIX.DRAROVEL_RendererAbstract.CanvasSetTransformation.
        /// </summary>
        override public void CanvasClearTransformation()
        {
            // Resets only the current canvas's transform.
            fastcanvas.Target.Transform = SharpDX.Matrix3x2.Identity;
        }

        private void drawTransparent()
        {
            // The whole Width x Height layer is copied and drawn at the top-left of the base
            // canvas with opacity transparency / 100. Example: 40 gives an opacity of 0.4.
            SharpDX.Direct2D1.Bitmap bitmap =  T_dxUtilities.CreateBitmap(fasttransparency.Target, LorlaRel.RTL.__Global.Point(Width, Height));
            try
            {
                bitmap.CopyFromRenderTarget(fasttransparency.Target);
                fast.Target.DrawBitmap(bitmap, (float)((double)fasttransparency.transparency / 100), BitmapInterpolationMode.NearestNeighbor);
            }
            finally
            {
                (bitmap as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Builds one closed, filled figure that starts at the first point and joins the rest in
        /// order. The caller owns and disposes the path, and must pass at least two points.
        /// </summary>
        private void buildMarkerPath(Vector2[] _points, out global::SharpDX.Direct2D1.PathGeometry _path)
        {
            int count;
            Vector2[] points = null;

            count = _points.Length;
            Array.Resize(ref points, count - 1);
            for (int i = 0; i <= count-2; i++)
            {
                points[i] = _points[i + 1];
            }

            _path = new SharpDX.Direct2D1.PathGeometry(d2dFactory);

            GeometrySink gs = _path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.BeginFigure(_points[0], FigureBegin.Filled);
                gs.AddLines(points);
                gs.EndFigure(FigureEnd.Closed);
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Offsets are in 1/128ths of the marker size, so 64 reaches half the size. Example: size
        /// 20 at origin.X 100 with offset -64 gives 90.
        /// </summary>
        private float markerX(int _offset,Vector2 _origin,int _size)
        {
            float result;
            if (_offset != 0)
                result = (float)(_origin.X + _size * _offset / 128.0);
            else
                result = _origin.X;
            return result;
        }

        /// <summary>
        /// Adds the offset in screen direction, so a negative offset moves up, unlike markerPoint,
        /// which flips Y.
        /// </summary>
        private float markerY(int _offset, Vector2 _origin, int _size)
        {
            float result;
            if (_offset != 0)
                result = (float)(_origin.Y + _size * _offset / 128.0);
            else
                result = _origin.Y;
            return result;
        }

        /// <summary>
        /// X grows right, but Y is subtracted, so a positive _dy moves up on screen. Example: size
        /// 20 at (100, 100) with (16, 64) gives (102.5, 90).
        /// </summary>
        private Vector2 markerPoint(int _dx, int _dy, Vector2 _orgn, int _size)
        {
            float _x,_y;
            if (_dx != 0)
                _x = (float)(_orgn.X + _size * _dx / 128.0);
            else
                _x = _orgn.X;
            if (_dy != 0)
                _y = (float)(_orgn.Y - _size * _dy / 128.0);
            else
                _y = _orgn.Y;

            return new Vector2(_x,_y) ;
        }

        /// <summary>
        /// Draws one marker of size Cw on fastcanvas. Box goes through drawRectangle from its
        /// top-left corner, Circle through drawEllipse with the origin as centre, and the other
        /// styles through drawMarkerPolygon with vertex tables in 1/128ths of the size. Styles
        /// without a case draw nothing.
        /// </summary>
        private void drawMarkerStyle(DRAROVEL_MarkerStyle Marker_style,int Cw,Vector2 _origin)
        {
            DRAROVEL_MarkerStyle style = Marker_style;
            switch (style)
            {
                case DRAROVEL_MarkerStyle.Box:
                    drawRectangle(markerX(-64, _origin, Cw), markerY(-64, _origin, Cw), Cw, Cw);
                    break;
                case DRAROVEL_MarkerStyle.Circle:
                    drawEllipse(_origin.X, _origin.Y, Cw, Cw);
                    break;
                case DRAROVEL_MarkerStyle.Cross:
                    // Plus sign whose arms span the full size and are 32/128, a quarter of the
                    // size, thick.
                    drawMarkerPolygon(new Vector2[] {markerPoint(-16, 64, _origin, Cw),
                                      markerPoint(16, 64, _origin, Cw),
                                      markerPoint(16, 16, _origin, Cw),
                                      markerPoint(64,16, _origin, Cw),
                                      markerPoint(64, -16, _origin, Cw),
                                      markerPoint(16, -16, _origin, Cw),
                                      markerPoint(16, -64, _origin, Cw),
                                      markerPoint(-16, -64, _origin, Cw),
                                      markerPoint(-16, -16, _origin, Cw),
                                      markerPoint(-64, -16, _origin, Cw),
                                      markerPoint(-64,16, _origin, Cw),
                                      markerPoint(-16, 16, _origin, Cw)
                                     });

                    break;
                case DRAROVEL_MarkerStyle.DiagCross:
                    // Diagonal cross with its twelve vertices traced around the centre.
                    drawMarkerPolygon(new Vector2[] {markerPoint(-56, 34, _origin, Cw),
                                      markerPoint(-34, 56, _origin, Cw),
                                      markerPoint(0, 22, _origin, Cw),
                                      markerPoint(34, 56, _origin, Cw),
                                      markerPoint(56, 34, _origin, Cw),
                                      markerPoint(22,0, _origin, Cw),
                                      markerPoint(56, -34, _origin, Cw),
                                      markerPoint(34, -56, _origin, Cw),
                                      markerPoint(0, -22, _origin, Cw),
                                      markerPoint(-34, -56, _origin, Cw),
                                      markerPoint(-56, -34, _origin, Cw),
                                      markerPoint(-22, 0, _origin, Cw)
                                     });
                    break;
                case DRAROVEL_MarkerStyle.TriangleUp:
                    // Because markerPoint flips Y, the apex (0, 64) is at the top and the base
                    // runs along the bottom.
                    drawMarkerPolygon(new Vector2[] {markerPoint(-64, -64, _origin, Cw),
                                      markerPoint(0, 64, _origin, Cw),
                                      markerPoint(64, -64, _origin, Cw)
                                      });
                    break;
                case DRAROVEL_MarkerStyle.TriangleDown:
                    drawMarkerPolygon(new Vector2[] {markerPoint(0, -64, _origin, Cw),
                                      markerPoint(-64, 64, _origin, Cw),
                                      markerPoint(64, 64, _origin, Cw)
                                      });
                    break;
                case DRAROVEL_MarkerStyle.TriangleLeft:
                    drawMarkerPolygon(new Vector2[] {markerPoint(-64, 0, _origin, Cw),
                                      markerPoint(64, 64, _origin, Cw),
                                      markerPoint(64, -64, _origin, Cw)
                                      });
                    break;
                case DRAROVEL_MarkerStyle.TriangleRight:
                    drawMarkerPolygon(new Vector2[] {markerPoint(-64, 64, _origin, Cw),
                                      markerPoint(64, 0, _origin, Cw),
                                      markerPoint(-64, -64, _origin, Cw)
                                      });
                    break;
            }
        }

        /// <summary>
        /// Draws one point marker, or its symbol, on fastcanvas and its selection box on
        /// fastselection. The marker sits on the shape's first vertex. Brush and pen are enabled
        /// here because other paths leave them switched off.
        /// </summary>
        private void drawPoint(DRAROVEL_ShapePoint Shape, DRAROVEL_ParamsMarker Params , bool Selection , ref double rot )
        {
            fastcanvas.usePen = true;
            fastcanvas.useBrush = true;

            Vector2 _orgn;
            int _size,_x,_y;
            long tag1,tag2;
            // The fill origin is read once, so bitmap and pattern fills stay fixed to the source
            // shape's corner.
            System.Drawing.Point origin = getShapeOrigin();
            try
            {
                // determinate point symbol size and origin
                _orgn = mapToScreen(Shape, 0, 0);
                // Symbols are placed at the truncated integer position; plain markers use the
                // float position.
                _x = (int)LorlaRel.RTL.__Global.TruncS(_orgn.X);
                _y = (int)LorlaRel.RTL.__Global.TruncS(_orgn.Y);
                // A size equal to DEFAULT_VALUE falls back to the viewer's selection width.
                if (Params.Size != DEFAULT_VALUE)
                    _size = TwipsToPixels(Params.Size);
                else
                    _size = TwipsToPixels(Viewer.SelectionWidth);

                // draw a point;
                // select a brush and pen
                if ( !Selection)
                {
                    // Normal rendering is skipped when Selection is set, so a forced selection
                    // draws only the highlight.
                    if(Params.Symbol != null)
                    {
                        rot = Params.SymbolRotate;
                        // The symbol angle follows the same rule as label rotation, driven here by
                        // the layer's symbolling mode and SymbolRotateIndirect.
                        switch(Shape.Layer.SymbolingMode)
                        {
                            case DRAROVEL_LayerSymbolingMode.CascadedSymbolLines:
                                if(Params.SymbolRotateIndirect)
                                    rot = Params.SymbolRotate + Viewer.RotationAngle;
                                break;
                            case DRAROVEL_LayerSymbolingMode.SeparatedSymbolLines:
                                if(!Params.SymbolRotateIndirect || rot != 0)
                                    rot = Params.SymbolRotate + Viewer.RotationAngle;
                                break;
                            case DRAROVEL_LayerSymbolingMode.AlwaysSymbolLines:
                                rot = Params.SymbolRotate + Viewer.RotationAngle;
                                break;
                        }
                        // Prepare gets the marker size in twips, not the pixel size computed
                        // above.
                        Params.Symbol.Prepare(Viewer, Params.Size, Params.Color, Params.OutlineColor,
                                              rot, 0, DRAROVEL_LabelPosition.MiddleCenter, true, this);
                        Params.Symbol.Draw(_x, _y);
                        Params.Symbol.Unprepare();
                    }
                    else
                    {
                        prepareBrush(fastcanvas, Params.Color, Params.Bitmap, Params.Pattern, origin);
                        preparePen(fastcanvas, Params.OutlineColor, Params.OutlineStyle, Params.OutlineBitmap, Params.OutlinePattern,
                            origin, DRAROVEL_LineCap.Square,DRAROVEL_LineJoin.Miter,
                            TwipsToPixels(Params.OutlineWidth));
                        drawMarker(_orgn, Params.Style, _size, false);
                    }

                    tag1 = tag2 = 0;
                    // Flush sends the queued Direct2D commands to the target; the two tags it
                    // returns are not used.
                    fastcanvas.Target.Flush(out tag1, out tag2);
                }

                if (Shape.IsSelected || Selection)
                {
                    // The selection pen and brush use the selection colour with no fill origin.
                    // SelectionOutlineOnly swaps the brush to Clear, so only the box outline is
                    // drawn.
                    preparePen(fastselection, Viewer.SelectionGisColor, DRAROVEL_PenStyle.Solid,
                        null , DRAROVEL_BrushStyle.Solid , new System.Drawing.Point(0,0), DRAROVEL_LineCap.Square, DRAROVEL_LineJoin.Miter,
                        TwipsToPixels(Viewer.SelectionWidth));
                    if (Viewer.SelectionOutlineOnly)
                        prepareBrush(fastselection, Viewer.SelectionGisColor, null, DRAROVEL_BrushStyle.Clear, new System.Drawing.Point(0, 0));
                    else
                        prepareBrush(fastselection, Viewer.SelectionGisColor, null, DRAROVEL_BrushStyle.Solid, new System.Drawing.Point(0, 0));

                    drawMarker(_orgn, Params.Style, _size, true);

                    tag1 = tag2 = 0;
                    fastselection.Target.Flush(out tag1, out tag2);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Like drawPoint, but for every vertex of part 0, with round caps and joins. The normal
        /// marker or symbol is drawn even when Selection is set.
        /// </summary>
        private void drawMultiPoint(DRAROVEL_ParamsMarker Params, ref double rot, DRAROVEL_ShapeMultiPoint Shp, bool Selection)
        {
            fastcanvas.usePen = true;
            fastcanvas.useBrush = true;

            Vector2 _orgn;
            int i, _x, _y, _size;
            long tag1, tag2;
            System.Drawing.Point origin = getShapeOrigin();

            try
            {
                // determinate point symbol size and origin
                if (Params.Size != DEFAULT_VALUE)
                    _size = TwipsToPixels(Params.Size);
                else
                    _size = TwipsToPixels(Viewer.SelectionWidth);

                // draw a points;
                // select a brush and pen
                if (Params.Symbol != null)
                {
                    // The same symbolling-mode rule as drawPoint. Prepare runs once, and the
                    // symbol is drawn at each vertex before Unprepare.
                    rot = Params.SymbolRotate;
                    switch(Shp.Layer.SymbolingMode)
                    {
                        case DRAROVEL_LayerSymbolingMode.CascadedSymbolLines:
                            if(Params.SymbolRotateIndirect)
                                rot = Params.SymbolRotate + Viewer.RotationAngle;
                            break;
                        case DRAROVEL_LayerSymbolingMode.SeparatedSymbolLines:
                            if(!Params.SymbolRotateIndirect || rot != 0)
                                rot = Params.SymbolRotate + Viewer.RotationAngle;
                            break;
                        case DRAROVEL_LayerSymbolingMode.AlwaysSymbolLines:
                            rot = Params.SymbolRotate + Viewer.RotationAngle;
                            break;
                    }
                    Params.Symbol.Prepare(Viewer, Params.Size, Params.Color, Params.OutlineColor,
                                     rot, 0, DRAROVEL_LabelPosition.MiddleCenter,
                                     true, this);
                    for (i = 0; i <= Shp.GetNumPoints()- 1; i++)
                    {
                        _orgn = mapToScreen(Shp, 0, i);
                        _x = (int)LorlaRel.RTL.__Global.TruncS(_orgn.X);
                        _y = (int)LorlaRel.RTL.__Global.TruncS(_orgn.Y);
                        Params.Symbol.Draw(_x, _y);
                    }
                    Params.Symbol.Unprepare();
                }
                else
                {
                    prepareBrush(fastcanvas, Params.Color, Params.Bitmap, Params.Pattern, origin);
                    preparePen(fastcanvas, Params.OutlineColor, Params.OutlineStyle, Params.OutlineBitmap, Params.OutlinePattern,
                        origin, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                        TwipsToPixels(Params.OutlineWidth));

                    for (i = 0; i <= Shp.GetNumPoints()-1; i++)
                    {
                        _orgn = mapToScreen(Shp, 0, i);
                        drawMarker(_orgn, Params.Style, _size, false);
                    }
                }
                tag1 = tag2 = 0;
                // One flush covers all vertices, not one per marker.
                fastcanvas.Target.Flush(out tag1, out tag2);

                if (Shp.IsSelected || Selection)
                {
                    preparePen(fastselection, Viewer.SelectionGisColor, DRAROVEL_PenStyle.Solid,
                        null, DRAROVEL_BrushStyle.Solid, new System.Drawing.Point(0, 0),
                        DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, TwipsToPixels(Viewer.SelectionWidth));

                    if (Viewer.SelectionOutlineOnly)
                        prepareBrush(fastselection, Viewer.SelectionGisColor, null, DRAROVEL_BrushStyle.Clear, new System.Drawing.Point(0, 0));
                    else
                        prepareBrush(fastselection, Viewer.SelectionGisColor, null, DRAROVEL_BrushStyle.Solid, new System.Drawing.Point(0, 0));

                    for (i = 0; i <= Shp.GetNumPoints()- 1; i++)
                    {
                        _orgn = mapToScreen(Shp, 0, i);
                        drawMarker(_orgn, Params.Style, _size, true);
                    }
                    tag1 = tag2 = 0;
                    fastselection.Target.Flush(out tag1, out tag2);
                }
            }
            finally
            {
            }
        }

        /// <summary>
        /// Draws a polyline shape in up to three passes. It is either a line symbol repeated along
        /// each part, or a widened outline stroke under a body stroke, and then a selection stroke
        /// on fastselection. The hollow path is built once and reused for all passes.
        /// </summary>
        private void drawArc(DRAROVEL_ParamsLine Params,
                             DRAROVEL_ShapeArc Shape,
                             DRAROVEL_RendererMultipassMode Outline_mode,
                             bool Selection)
        {
            int             part;
            PathGeometry    _path;
            Vector2[]       points = null;
            System.Drawing.Point[] pointsMark = null;

            fastcanvas.usePen = true;
            fastcanvas.useBrush = true;

            long tag1, tag2;

            System.Drawing.Point origin = getShapeOrigin();

            _path = new PathGeometry(d2dFactory);

            if (Params.Symbol != null)
            {
                // Prepare gets the line width in twips plus the symbol gap; the symbol path never
                // uses the stroke passes.
                Params.Symbol.Prepare(Viewer, Params.Width, Params.Color, Params.OutlineColor, Params.SymbolRotate, Params.SymbolGap, DRAROVEL_LabelPosition.MiddleCenter,
                    false, this);

                for (part = 0; part <= Shape.GetNumParts() - 1; part++)
                {
                    // Each part is reduced to thinned integer points and drawn along as one line;
                    // pointsMark is reused from part to part.
                    prepareArcPoints(pixelTolerance, part, ref pointsMark, Shape);

                    DRAROVEL_SymbolLineHelper.DrawLine(Viewer, pointsMark, Params.Symbol, pointsMark != null ? pointsMark.Length : 0);
                }

                Params.Symbol.Unprepare();
            }
            else
            {
                // The path is filled in only when there is no symbol, so the selection stroke of a
                // symbol line draws an empty path.
                buildArcPath(pixelTolerance, _path, Shape, ref points);

                if ((Outline_mode & DRAROVEL_RendererMultipassMode.Outline) != 0)
                {
                    if ((Params.OutlineStyle != DRAROVEL_PenStyle.Clear) &&
                        (Params.OutlineWidth != 0)
                        && Params.Symbol == null)
                    {
                        // The outline stroke is the line width plus twice the outline width.
                        // Example: a 3-pixel line with a 1-pixel outline gives a 5-pixel outline
                        // under the 3-pixel body. Flat caps are used when the body is drawn in the
                        // same call, and round caps when this call draws only the outline.
                        if ((Outline_mode & DRAROVEL_RendererMultipassMode.Body) == 0)
                            preparePen(fastcanvas, Params.OutlineColor, Params.OutlineStyle, Params.OutlineBitmap, Params.OutlinePattern,
                                origin, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                                TwipsToPixels(Params.Width) + 2 * TwipsToPixels(Params.OutlineWidth));
                        else
                            preparePen(fastcanvas, Params.OutlineColor, Params.OutlineStyle, Params.OutlineBitmap, Params.OutlinePattern,
                                origin, DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
                                TwipsToPixels(Params.Width) + 2 * TwipsToPixels(Params.OutlineWidth));

                        drawPathOutlineOn(_path, fastcanvas);
                    }
                }

                // The body pass strokes the same path with the line's own colour, style and width.
                if ((Outline_mode & DRAROVEL_RendererMultipassMode.Body) != 0)
                {
                    preparePen(fastcanvas, Params.Color, Params.Style, Params.Bitmap, Params.Pattern,
                        origin, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, TwipsToPixels(Params.Width));
                    drawPathOutlineOn(_path, fastcanvas);
                }
            }

            tag1 = tag2 = 0;
            fastcanvas.Target.Flush(out tag1, out tag2);

            if (Shape.IsSelected || Selection)
            {
                int width = TwipsToPixels(Viewer.SelectionWidth);
                if (Params.Width != DEFAULT_VALUE && Params.OutlineWidth != DEFAULT_VALUE)
                {
                    width = width + TwipsToPixels(Params.Width) + 2 * TwipsToPixels(Params.OutlineWidth);
                }
                preparePen(fastselection, Viewer.SelectionGisColor, DRAROVEL_PenStyle.Solid,
                    null, DRAROVEL_BrushStyle.Solid, new System.Drawing.Point(0, 0),
                    DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, width);

                drawPathOutlineOn(_path, fastselection);

                tag1 = tag2 = 0;
                fastselection.Target.Flush(out tag1, out tag2);
            }
            _path.Dispose();
        }

        /// <summary>
        /// Converts one part to integer screen points, keeping a vertex only when its Manhattan
        /// distance from the last kept vertex reaches _tolerance. Example with tolerance 1: (0,0),
        /// (0.5,0), (3,0) gives (0,0), (3,0). The last kept vertex is always appended at the end.
        /// </summary>
        private void prepareArcPoints(int _tolerance, int _part, ref System.Drawing.Point[] _points, DRAROVEL_ShapeArc _shape)
        {
            Vector2 begin, next;
            int ix;
            int i;
            float dist;
            // The array is sized to the part's vertex count and trimmed to the number of points
            // kept.
            Array.Resize(ref _points, _shape.GetPartSize(_part));
            begin = mapToScreen(_shape, _part, 0);

            ix = 0;
            for(i=1;i <= _shape.GetPartSize(_part) - 1; i++)
            {
                next = mapToScreen(_shape, _part, i);
                dist = (float)(LorlaRel.RTL.__Global.Abs((double)(next.X - begin.X)) +
                               LorlaRel.RTL.__Global.Abs((double)(next.Y - begin.Y)));
                if (dist < _tolerance)
                    continue;

                // The point stored is the previous kept vertex, begin, and the new one becomes
                // begin. This is why the last begin is written after the loop.
                _points[ix] = LorlaRel.RTL.__Global.Point(
                    (int)LorlaRel.RTL.__Global.TruncS(begin.X),
                    (int)LorlaRel.RTL.__Global.TruncS(begin.Y));
                begin = next;
                ix++;
            }
            _points[ix] =  LorlaRel.RTL.__Global.Point(
                    (int)LorlaRel.RTL.__Global.TruncS(begin.X),
                    (int)LorlaRel.RTL.__Global.TruncS(begin.Y));
            i = ix + 1;
            Array.Resize(ref _points, i);
        }


        /// <summary>
        /// Draws a polygon's fill, outline and selection from one closed, winding-rule path built
        /// from every part, with vertices thinned by pixelTolerance. The fill is a symbol tile or
        /// the area brush, and the outline is a line symbol or a pen stroke. The selection is
        /// filled and stroked on fastselection.
        /// </summary>
        private void drawPolygon(DRAROVEL_ShapePolygon Shape, DRAROVEL_ParamsArea Params , bool Selection)
        {
            System.Drawing.Point[] pointsMark = null;
            PathGeometry _path;
            int part;
            int width;
            int count;
            long tag1, tag2;
            float dist = 0;
            Vector2[] points = null;
            Vector2 begin;

            fastcanvas.usePen = true;
            fastcanvas.useBrush = true;

            System.Drawing.Point origin = getShapeOrigin();
            _path = new SharpDX.Direct2D1.PathGeometry(d2dFactory);

            GeometrySink gs = _path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
                for (part = 0; part <= Shape.GetNumParts() - 1; part++)
                {
                    // One slot per vertex after the first; the vertex that starts the figure is
                    // mapped again separately.
                    Array.Resize(ref points, Shape.GetPartSize(part) - 1);
                    count = 0;
                    begin = mapToScreen(Shape, part, 0);
                    for (int i = 1; i <= Shape.GetPartSize(part) - 1; i++)
                    {
                        Vector2 next = mapToScreen(Shape, part, i);
                        dist = (float)(LorlaRel.RTL.__Global.Abs((double)(next.X - begin.X)) +
                            LorlaRel.RTL.__Global.Abs((double)(next.Y - begin.Y)));

                        if (dist < pixelTolerance)
                            continue;

                        // Unlike the prepare* helpers, this loop stores the new vertex itself,
                        // since the figure already starts at vertex 0.
                        points[count] = next;
                        begin = next;
                        count++;
                    }
                    // Parts with fewer than two kept vertices after the first, meaning fewer than
                    // three corners, add no figure.
                    if (count < 2)
                        continue;

                    Array.Resize(ref points, count);
                    gs.BeginFigure(mapToScreen(Shape, part, 0), FigureBegin.Filled);
                    gs.AddLines(points);
                    gs.EndFigure(FigureEnd.Closed);
                }

                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }

            if (Params.Symbol != null)
            {
                fillWithSymbol(Params, _path);
            }
            else
            {
                // The pen is switched off for the fill pass so drawPath only fills; finally
                // switches it back on.
                fastcanvas.usePen = false;
                try
                {
                    prepareBrush(fastcanvas, Params.Color, Params.Bitmap, Params.Pattern,
                        origin);

                    drawPath(_path);
                }
                finally
                {
                    fastcanvas.usePen = true;
                }
            }
            tag1 = tag2 = 0;
            fastcanvas.Target.Flush(out tag1, out tag2);

            if (Params.OutlineSymbol != null)
            {
                // The outline symbol gets the outline width in twips and the outline colour for
                // both colour arguments.
                Params.OutlineSymbol.Prepare(Viewer, Params.OutlineWidth, Params.OutlineColor,
                                          Params.OutlineColor, Params.OutlineSymbolRotate,
                                          Params.OutlineSymbolGap, DRAROVEL_LabelPosition.MiddleCenter,
                                          false, this);
                for (part = 0; part <= Shape.GetNumParts() - 1; part++)
                {
                    // Thinned points are rebuilt for each part. dist is passed along and left at
                    // the last distance measured.
                    preparePolygonPoints(pixelTolerance, part, ref pointsMark, Shape, ref dist);
                    DRAROVEL_SymbolLineHelper.DrawLine(Viewer, pointsMark, Params.OutlineSymbol, pointsMark != null ? pointsMark.Length : 0);
                }

                Params.OutlineSymbol.Unprepare();
            }
            else
            {
                // The brush is switched off so the outline pass only strokes.
                fastcanvas.useBrush = false;

                try
                {
                    // With no outline, or a clear outline over a plain solid fill, a one-twip
                    // stroke is drawn in the fill colour.
                    if (Params.OutlineWidth == 0 || (Params.OutlineStyle == DRAROVEL_PenStyle.Clear &&
                                                     Params.Symbol == null &&
                                                     Params.Bitmap == null &&
                                                     Params.Pattern == DRAROVEL_BrushStyle.Solid))
                    {
                        preparePen(fastcanvas, Params.Color, DRAROVEL_PenStyle.Solid,
                            null, DRAROVEL_BrushStyle.Solid, origin, DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
                            TwipsToPixels(1));

                        drawPath(_path);
                    }
                    else if(Params.OutlineWidth != 0 && Params.OutlineStyle != DRAROVEL_PenStyle.Clear)
                    {
                        preparePen(fastcanvas, Params.OutlineColor, Params.OutlineStyle, Params.OutlineBitmap, Params.OutlinePattern,
                            origin, DRAROVEL_LineCap.Flat, DRAROVEL_LineJoin.Round,
                            TwipsToPixels(Params.OutlineWidth));

                        drawPath(_path);
                    }
                }
                finally
                {
                    fastcanvas.useBrush = true;
                }
            }

            tag1 = tag2 = 0;
            fastcanvas.Target.Flush(out tag1, out tag2);

            if (Shape.IsSelected || Selection)
            {
                width = TwipsToPixels(Viewer.SelectionWidth);

                // The selection stroke adds the outline width unless that width is DEFAULT_VALUE.
                // Example: selection 2 and outline 1 give 3.
                if (Params.OutlineWidth != DEFAULT_VALUE)
                {
                    width += TwipsToPixels(Params.OutlineWidth);
                }

                if (Viewer.SelectionOutlineOnly)
                    prepareBrush(fastselection, Viewer.SelectionGisColor, null, DRAROVEL_BrushStyle.Clear, new System.Drawing.Point(0, 0));
                else
                    prepareBrush(fastselection, Viewer.SelectionGisColor, null, DRAROVEL_BrushStyle.Solid, new System.Drawing.Point(0, 0));

                preparePen(fastselection, Viewer.SelectionGisColor, DRAROVEL_PenStyle.Solid,
                    null, DRAROVEL_BrushStyle.Solid, new System.Drawing.Point(0, 0),
                    DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, width);

                drawPathOn(_path, fastselection);

                tag1 = tag2 = 0;
                fastselection.Target.Flush(out tag1, out tag2);
            }
            _path.Dispose();
        }

        /// <summary>
        /// Same thinning as prepareArcPoints for a polygon part. It also writes the last Manhattan
        /// distance it measured into _dist.
        /// </summary>
        private void preparePolygonPoints(int _tolerance, int _part, ref System.Drawing.Point[] _points, DRAROVEL_ShapePolygon _shape, ref float _dist)
        {
            Vector2 begin, next;
            int ix;
            int i;

            Array.Resize(ref _points, _shape.GetPartSize(_part));
            begin = mapToScreen(_shape, _part, 0);

            ix = 0;
            for (i = 1; i <= _shape.GetPartSize(_part) - 1; i++)
            {
                next = mapToScreen(_shape, _part, i);
                _dist = (float)(LorlaRel.RTL.__Global.Abs((double)(next.X - begin.X)) +
                                LorlaRel.RTL.__Global.Abs((double)(next.Y - begin.Y)));
                if (_dist < _tolerance)
                    continue;

                _points[ix] = LorlaRel.RTL.__Global.Point(
                    (int)LorlaRel.RTL.__Global.TruncS(begin.X), 
                    (int)LorlaRel.RTL.__Global.TruncS(begin.Y));
                begin = next;
                ix++;
            }
            _points[ix] = LorlaRel.RTL.__Global.Point(
                    (int)LorlaRel.RTL.__Global.TruncS(begin.X),
                    (int)LorlaRel.RTL.__Global.TruncS(begin.Y));
            i = ix + 1;
            Array.Resize(ref _points, i);
        }

        /// <summary>
        /// Adds one hollow, open figure per part to a path the caller created, thinning by
        /// _tolerance. A part keeps its figure when at least one vertex after the first passes the
        /// threshold. _points is left holding the last part's kept vertices.
        /// </summary>
        private void buildArcPath(int _tolerance, global::SharpDX.Direct2D1.PathGeometry _path, DRAROVEL_ShapeArc _shape, ref Vector2[] _points)
        {
            int part, i, count;
            Vector2 begin, next;
            float dist;

            GeometrySink gs = _path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
                for (part = 0; part <= _shape.GetNumParts() - 1; part++)
                {
                    // One slot per vertex after the first; the array is trimmed to the kept count
                    // below.
                    Array.Resize(ref _points, _shape.GetPartSize(part) - 1);
                    begin = mapToScreen(_shape, part, 0);

                    count = 0;
                    for (i = 1; i <= _shape.GetPartSize(part) - 1; i++)
                    {

                        next = mapToScreen(_shape, part, i);
                        dist = (float)(LorlaRel.RTL.__Global.Abs((double)(next.X - begin.X)) +
                                       LorlaRel.RTL.__Global.Abs((double)(next.Y - begin.Y)));
                        if (dist < _tolerance)
                            continue;

                        _points[count] = next;
                        begin = next;
                        count++;
                    }
                    Array.Resize(ref _points, count);
                    if (count == 0)
                        continue;

                    gs.BeginFigure(mapToScreen(_shape, part, 0), FigureBegin.Hollow);
                    gs.AddLines(_points);
                    gs.EndFigure(FigureEnd.Open);
                }
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Builds hollow, open figures from every part for the editor outline. Only vertices whose
        /// screen position exactly repeats the previous kept one are dropped. The path is created
        /// here and the caller disposes it.
        /// </summary>
        private void buildOutlinePath(out global::SharpDX.Direct2D1.PathGeometry _path, DRAROVEL_Shape _shape)
        {
            int part, count;
            Vector2[] points = null;
            Vector2 begin, next;

            _path = new PathGeometry(d2dFactory);
            GeometrySink gs = _path.Open();
            try
            {
                gs.SetSegmentFlags(PathSegment.ForceRoundLineJoin);
                gs.SetFillMode(FillMode.Winding);
                for (part = 0; part <= _shape.GetNumParts() - 1; part++)
                {
                    Array.Resize(ref points, _shape.GetPartSize(part) - 1);
                    count = 0;
                    begin = mapToScreen(_shape, part, 0);
                    for (int i = 1; i <= _shape.GetPartSize(part) - 1; i++)
                    {
                        next = mapToScreen(_shape, part, i);
                        if (next.X == begin.X && next.Y == begin.Y)
                            continue;

                        points[count] = next;
                        begin = next;
                        count++;
                    }
                    Array.Resize(ref points, count);
                    if (count == 0)
                        continue;

                    gs.BeginFigure(mapToScreen(_shape, part, 0), FigureBegin.Hollow);
                    gs.AddLines(points);
                    gs.EndFigure(FigureEnd.Open);
                }
                gs.Close();
            }
            finally
            {
                (gs as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Fills the path with a tile of the area symbol. The symbol is drawn into a small
        /// temporary canvas, the result is copied to a bitmap, and the path is filled through a
        /// bitmap brush. Unprepare runs even if the fill throws.
        /// </summary>
        private void fillWithSymbol( DRAROVEL_ParamsArea Params , global::SharpDX.Direct2D1.PathGeometry _path )
        {
            Params.Symbol.Prepare(Viewer, Params.SymbolSize, Params.Color,
                                     Params.Color, Params.SymbolRotate, 0,
                                     DRAROVEL_LabelPosition.MiddleCenter, false, this);
            try
            {
                int gap_x = TwipsToPixels(Params.SymbolGap);
                int gap_y = TwipsToPixels(Params.SymbolGap);

                // The tile is the symbol plus the gap in each direction. Example: a 16x16 symbol
                // with a 4-pixel gap gives a 20x20 tile.
                int pattern_width = Params.Symbol.Width + gap_x;
                int pattern_height = Params.Symbol.Height + gap_y;

                T_CanvasEncapsulation fast_store;
                T_CanvasEncapsulation _fast_pattern;

                // The texture description is a struct, so resizing this copy leaves the shared
                // template unchanged.
                SharpDX.Direct3D10.Texture2DDescription tex = textureDescription;
                tex.Width = pattern_width;
                tex.Height = pattern_height;

                _fast_pattern = new T_CanvasEncapsulation(d2dFactory,
                                                               new SharpDX.Direct3D10.Texture2D(d3dDevice, tex),
                                                               targetProperties);
                // The tile canvas starts with a copy of the current pen, brush and font settings.
                _fast_pattern.Pen.Assign(fastcanvas.Pen);
                _fast_pattern.Brush.Assign(fastcanvas.Brush);
                _fast_pattern.Font.Assign(fastcanvas.Font);
                try
                {
                    SharpDX.Direct2D1.Bitmap bitmap = T_dxUtilities.CreateBitmap(fastcanvas.Target, LorlaRel.RTL.__Global.Point(pattern_width, pattern_height));
                    try
                    {
                        fast_store = fastcanvas;
                        // fastcanvas points at the tile while Symbol.Draw runs, so anything drawn
                        // through this renderer's current canvas lands in the tile. The original
                        // canvas is restored before the fill.
                        fastcanvas = _fast_pattern;
                        try
                        {
                            fastcanvas.Target.BeginDraw();
                            // The symbol is drawn at the centre of its own size, so the gap falls
                            // along the right and bottom edges of the tile.
                            Params.Symbol.Draw(Params.Symbol.Width / 2, Params.Symbol.Height / 2);

                            fastcanvas.Target.EndDraw();

                            // The tile's drawing is ended before its pixels are copied into the
                            // bitmap that backs the fill brush.
                            bitmap.CopyFromRenderTarget(fastcanvas.Target);
                        }
                        finally
                        {
                            fastcanvas = fast_store;
                        }

                        T_dxBrush brush = new T_dxBrush(fastcanvas.Target,
                                                        bitmap);
                        try
                        {
                            fastcanvas.Target.FillGeometry(_path, brush.DXBrush);
                        }
                        finally { (brush as System.IDisposable)?.Dispose(); }
                    }
                    finally { (bitmap as System.IDisposable)?.Dispose(); }
                }
                finally
                {
                    object obj = _fast_pattern;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    _fast_pattern = (T_CanvasEncapsulation)obj;
                }
            }
            finally
            {
                Params.Symbol.Unprepare();
            }
        }

        /// <summary>
        /// Lays the text out as an HTML label within the maximum size p and returns its bounding
        /// box width and height. The label object is freed even if reading the box throws.
        /// </summary>
        private System.Drawing.Point measureHtmlText(string  _text, System.Drawing.Point p, DRAROVEL_LabelAlignment alignment)
        {
            int result_width;
            int result_height;
            System.Drawing.Point result = default(System.Drawing.Point);

            DRAROVEL_HtmlLabel html = new DRAROVEL_HtmlLabel(this, _text, alignment, p.X, p.Y);
            try
            {
                result_width = html.BoundingBox.Width;
                result_height = html.BoundingBox.Height;
            }
            finally
            {
                object obj = html;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                html = (DRAROVEL_HtmlLabel)obj;
            }

            result.X = result_width;
            result.Y = result_height;
            return result;
        }

        /// <summary>
        /// Draws HTML label text inside R2, whose right and bottom edges are inclusive, hence the +
        /// 1. Antialiasing passes a scale of at least 1. Example: PPI 192 on a 96-DPI desktop at
        /// font scale 100 gives 2. Without antialiasing the scale is 0.
        /// </summary>
        private System.Drawing.Rectangle drawHtmlText(string Texts,
                                 System.Drawing.Rectangle R2,
                                 bool Antialias,
                                 DRAROVEL_LabelAlignment alignment,
                                 double Rotation,
                                 System.Drawing.Point P,
                                 DRAROVEL_Color Color)
        {
            int scale ;
            DRAROVEL_HtmlLabel html = new DRAROVEL_HtmlLabel(this, Texts, alignment, R2.Right - R2.Left + 1, R2.Bottom - R2.Top + 1);

            try
            {
                if (Antialias)
                {
                    using (SharpDX.Direct2D1.Factory factory = fastlabels.Target.Factory)
                    {
                        scale = (int)LorlaRel.RTL.__Global.Max((long)1, LorlaRel.RTL.__Global.RoundS((double)PPI / factory.DesktopDpi.Width * FontScale / 100));
                    }
                }
                else
                {
                    scale = 0;
                }

                html.Draw(R2, 0, P, scale, Color);
            }
            finally
            {
                object obj = html;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                html = (DRAROVEL_HtmlLabel)obj;
            }

            System.Drawing.Rectangle result = default(System.Drawing.Rectangle);
            return result;
        }

        /// <summary>
        /// Tries to place a label at one position. It computes the box offset from the anchor, lets
        /// the layer's label position handler adjust it, converts the box corners to map units for
        /// the label allocator, and if a slot is granted draws the background, frame and text on
        /// fastlabels. It returns false when the allocator or the tiled duplicate check rejects the
        /// label.
        /// </summary>
        private bool drawLabelAtPosition( DRAROVEL_LabelPosition pos,
                              double _angle,
                              int _x,
                              int _y,
                              ref System.Drawing.Rectangle _rect,
                              int _offset,
                              DRAROVEL_Shape _shape,
                              ref double _sin,
                              ref double _cos,
                              DRAROVEL_ParamsLabel _params,
                              string _text,
                              DRAROVEL_LabelAlignment alignment,
                              DRAROVEL_Color _color)
        {
            int origin_x, origin_y;
            // With rotation the canvas transform already sits at the anchor, so the box is
            // positioned around (0,0).
            if (_angle == 0)
            {
                origin_x = _x;
                origin_y = _y;
            }
            else
            {
                origin_x = 0;
                origin_y = 0;
            }
            int shift_x = 0;
            int shift_y = 0;
            int left, top, right, bottom;
            double rx, ry, min_x, max_x, min_y, max_y;
            DRAROVEL_Point pt_a, pt_b, pt_c, pt_d;
            int padding, em_x, em_y;
            T_dxBrush brush;
            T_dxPen pen;
            DRAROVEL_ShapePosEventArgs args;
            object obj;

            DRAROVEL_LabelPosition position = pos;
            // Example: MiddleRight with a 60x20 box, offset 7 and anchor (100, 50) gives a shift
            // of (107, 40). The box then spans x 107..167 and y 40..60.
            switch (position)
            {
                case DRAROVEL_LabelPosition.UpLeft:
                    shift_x = origin_x - _rect.Right - _offset;
                    shift_y = origin_y - _rect.Bottom - _offset;
                    break;
                case DRAROVEL_LabelPosition.UpCenter:
                    shift_x = origin_x - _rect.Right / 2;
                    shift_y = origin_y - _rect.Bottom - _offset;
                    break;
                case DRAROVEL_LabelPosition.UpRight:
                    shift_x = origin_x + _offset;
                    shift_y = origin_y - _rect.Bottom - _offset;
                    break;
                case DRAROVEL_LabelPosition.MiddleLeft:
                    shift_x = origin_x - _rect.Right - _offset;
                    shift_y = origin_y - _rect.Bottom / 2;
                    break;
                case DRAROVEL_LabelPosition.MiddleCenter:
                    shift_x = origin_x - _rect.Right / 2;
                    shift_y = origin_y - _rect.Bottom / 2;
                    break;
                case DRAROVEL_LabelPosition.MiddleRight:
                    shift_x = origin_x + _offset;
                    shift_y = origin_y - _rect.Bottom / 2;
                    break;
                case DRAROVEL_LabelPosition.DownLeft:
                    shift_x = origin_x - _rect.Right - _offset;
                    shift_y = origin_y + _offset;
                    break;
                case DRAROVEL_LabelPosition.DownCenter:
                    shift_x = origin_x - _rect.Right / 2;
                    shift_y = origin_y + _offset;
                    break;
                case DRAROVEL_LabelPosition.DownRight:
                    shift_x = origin_x + _offset;
                    shift_y = origin_y + _offset;
                    break;
            }

            System.Drawing.Point pt;
            // The handler may replace both the shift and the box. They are read back in finally,
            // so they are taken, and the event args freed, even if the handler throws.
            if (_shape.Layer.FOnLabelPos != null)
            {
                args = new DRAROVEL_ShapePosEventArgs(_shape, pos,
                                                  new System.Drawing.Point(shift_x, shift_y),
                                                  new System.Drawing.Rectangle(_rect.Left, _rect.Top, _rect.Right - _rect.Left, _rect.Bottom - _rect.Top));
                try
                {
                    _shape.Layer.FOnLabelPos(this, args);
                }
                finally
                {
                    pt = args.Point;
                    shift_x = pt.X;
                    pt = args.Point;
                    shift_y = pt.Y;

                    _rect = args.Rect;
                    obj = args;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    args = (DRAROVEL_ShapePosEventArgs)obj;
                }
            }

            // Screen box edges, or rotated-frame edges when the angle is nonzero.
            left = _rect.Left + shift_x;
            top = _rect.Top + shift_y;
            right = _rect.Right + shift_x;
            bottom = _rect.Bottom + shift_y;

            // Each corner is rotated by the angle about the local origin, moved to the anchor
            // pixel and converted back to map units with x / FZoom - FExtentX and FExtentY - y /
            // FZoom, the inverse of mapToScreen.
            if (_angle != 0)
            {
                _sin = LorlaRel.RTL.__Global.Sin(_angle);
                _cos = LorlaRel.RTL.__Global.Cos(_angle);

                rx = left - origin_x;
                ry = top - origin_y;
                pt_a.X = rx * _cos - ry * _sin;
                pt_a.Y = rx * _sin + ry * _cos;

                rx = left - origin_x;
                ry = bottom - origin_y;
                pt_b.X = rx * _cos - ry * _sin;
                pt_b.Y = rx * _sin + ry * _cos;

                rx = right - origin_x;
                ry = top - origin_y;
                pt_c.X = rx * _cos - ry * _sin;
                pt_c.Y = rx * _sin + ry * _cos;

                rx = right - origin_x;
                ry = bottom - origin_y;
                pt_d.X = rx * _cos - ry * _sin;
                pt_d.Y = rx * _sin + ry * _cos;

                rx = pt_a.X + _x;
                ry = pt_a.Y + _y;
                pt_a.X = rx / FZoom - FExtentX;
                pt_a.Y = -ry / FZoom + FExtentY;

                rx = pt_b.X + _x;
                ry = pt_b.Y + _y;
                pt_b.X = rx / FZoom - FExtentX;
                pt_b.Y = -ry / FZoom + FExtentY;

                rx = pt_c.X + _x;
                ry = pt_c.Y + _y;
                pt_c.X = rx / FZoom - FExtentX;
                pt_c.Y = -ry / FZoom + FExtentY;

                rx = pt_d.X + _x;
                ry = pt_d.Y + _y;
                pt_d.X = rx / FZoom - FExtentX;
                pt_d.Y = -ry / FZoom + FExtentY;
            }
            else
            {
                // Without rotation the screen bottom gives the smallest map Y, because the Y axis
                // is flipped.
                min_x = left / FZoom - FExtentX;
                max_x = right / FZoom - FExtentX;
                min_y = -bottom / FZoom + FExtentY;
                max_y = -top / FZoom + FExtentY;
                pt_a.X = min_x;
                pt_a.Y = min_y;
                pt_b.X = min_x;
                pt_b.Y = max_y;
                pt_c.X = max_x;
                pt_c.Y = min_y;
                pt_d.X = max_x;
                pt_d.Y = max_y;
            }

            bool result=default;

            // Labels without the allocator flag are drawn without any collision check.
            if (_params.Allocator)
            {
                // In tiled mode the duplicate test runs only for shapes that the register has not
                // recorded yet, so a label repeated across tiles is still drawn.
                if (FTiled && !Viewer.LabelsReg.IsAny(_shape.Layer.GetHashCode(), _shape.Uid))
                {
                    if (!_params.Duplicates && Viewer.LabelsReg.IsDuplicated(_text))
                    {
                        result = false;
                        return result;
                    }
                }

                // The allocator reserves the four-corner box for this layer and shape. 1.5 / FZoom
                // is one and a half pixels in map units.
                if (!Viewer.LabelsReg.AllocateEx(pt_a, pt_b, pt_c, pt_d,
                                                 _shape.Layer.GetHashCode(), _shape.Uid, 1.5 / FZoom))
                {
                    result = false;
                    return result;
                }
            }

            if (!_shape.Params.Labels.Duplicates)
            {
                Viewer.LabelsReg.AddDuplicated(_text);
            }

            // The background box grows by half the outline width plus text em margins, two
            // horizontally and one vertically. Example: edges 100..160 with padding 1 and em_x 8
            // give a box from 91 that is 78 wide.
            padding = TwipsToPixels(_params.OutlineWidth) / 2;
            em_x = CanvasTextEm(2);
            em_y = CanvasTextEm(1);

            if (_params.Pattern != DRAROVEL_BrushStyle.Clear)
            {
                brush = new T_dxBrush(fastlabels.Target, brushCache as T_dxBrushCache,
                    _params.Color, _params.Pattern, _params.Bitmap);

                fastlabels.Target.FillRectangle(new RectangleF(left - padding - em_x, top - padding - em_y,
                            right - left + 2 * padding + 2 * em_x, bottom - top + 2 * padding + 2 * em_y), brush.DXBrush);

                obj = brush;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                brush = (T_dxBrush)obj;
            }

            // The pen is created on fastcanvas's target but draws on fastlabels; during
            // RenderLabel these are the same canvas.
            if ((_params.OutlineStyle != DRAROVEL_PenStyle.Clear) && (_params.OutlineWidth != 0))
            {
                pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                    _params.OutlineColor, _params.OutlinePattern, _params.OutlineBitmap, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round,
                    (float)TwipsToPixels(_params.OutlineWidth), _params.OutlineStyle);

                fastlabels.Target.DrawRectangle(new RectangleF(left - padding - em_x, top - padding - em_y,
                            right - left + 2 * padding + 2 * em_x, bottom - top + 2 * padding + 2 * em_y), pen.DXBrush, pen.Width, pen.DXStrokeStyle);

                obj = pen;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                pen = (T_dxPen)obj;
            }

            // Antialiased text is used only when the label has no background pattern or bitmap and
            // its box colour differs from the font colour.
            if (((_params.Pattern == DRAROVEL_BrushStyle.Clear) &&
               DRAROVEL_Bitmap.IsNilOrEmpty(_params.Bitmap)) && (_params.Color.ARGB != _params.FontColor.ARGB))
                drawHtmlText(_text,
                      LorlaRel.RTL.__Global.Rect(left, top, right, bottom),
                      true,
                      alignment,
                      0,
                      LorlaRel.RTL.__Global.Point(0, 0),
                      _color);
            else
                drawHtmlText(_text,
                       LorlaRel.RTL.__Global.Rect(left, top, right, bottom),
                       false,
                       alignment,
                       0,
                       LorlaRel.RTL.__Global.Point(0, 0),
                       _color);

            result = true;
            return result;
        }

        /// <summary>
        /// Strokes the path with a pen built from the current canvas pen, which renderShapeOutline
        /// has just loaded with the editor line style.
        /// </summary>
        private void drawOutlinePath(global::SharpDX.Direct2D1.PathGeometry _path)
        {
            T_dxPen pen = new T_dxPen(fastcanvas.Target, brushCache as T_dxBrushCache,
                this.CanvasPen);

            fastcanvas.Target.DrawGeometry(_path, pen.DXBrush, pen.Width, pen.DXStrokeStyle);

            object obj = pen;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            pen = (T_dxPen)obj;
        }

        /// <summary>
        /// Copies the editor's point font settings onto the current canvas font, which is fastview
        /// during editing.
        /// </summary>
        private void setEditingFont()
        {
            CanvasFont.Name = Viewer.Editor.EditingPointsStyle.PointsFont.Name;
            CanvasFont.Size = Viewer.Editor.EditingPointsStyle.PointsFont.Size;
            CanvasFont.Style = Viewer.Editor.EditingPointsStyle.PointsFont.Style;
            CanvasFont.Color = Viewer.Editor.EditingPointsStyle.PointsFont.Color;
        }

        /// <summary>
        /// Sets the pen and brush on the current canvas for handles in the part being edited.
        /// </summary>
        private void setActivePointsStyle()
        {
            CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.ActivePoints.BrushColor;
            CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.ActivePoints.BrushStyle;
            CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenColor;
            CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenStyle;
            CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.ActivePoints.PenWidth;
        }

        /// <summary>
        /// Sets the pen and brush on the current canvas for handles in parts not being edited.
        /// </summary>
        private void setInactivePointsStyle()
        {
            CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.InactivePoints.BrushColor;
            CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.InactivePoints.BrushStyle;
            CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenColor;
            CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenStyle;
            CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.InactivePoints.PenWidth;
        }

        /// <summary>
        /// Olive marks a nonzero Z and red marks zero; only the brush colour changes.
        /// </summary>
        private void setPoint3DColor(bool _cond)
        {
            if (_cond)
                CanvasBrush.Color = DRAROVEL_Color.Olive;
            else
                CanvasBrush.Color = DRAROVEL_Color.Red;
        }

        /// <summary>
        /// Sets the style for the handle at the editor's current point position.
        /// </summary>
        private void setSelectedPointsStyle()
        {
            CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushColor;
            CanvasBrush.Style = Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushStyle;
            CanvasPen.Color   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenColor;
            CanvasPen.Style   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenStyle;
            CanvasPen.Width   = Viewer.Editor.EditingPointsStyle.SelectedPoints.PenWidth;
        }

        /// <summary>
        /// The corner coordinates are inclusive, so width and height add one. Example: radius 3
        /// around x 50 gives 48..52, which is 5 pixels wide.
        /// </summary>
        private void drawEditorPoint(int a, int b, int c, int d)
        {
            CanvasDrawEllipse(a, b, c - a + 1, d - b + 1);
        }

        /// <summary>
        /// Measured with the current canvas font, including trailing spaces plus one pixel.
        /// </summary>
        private int textWidth(string a)
        {
            return CanvasTextExtent(a).X;
        }

        /// <summary>
        /// Draws handle text at (a, b), over a background box unless the font colour equals the
        /// background colour, in which case the brush is set to Clear. The brush style and colour
        /// and the pen style are put back afterwards.
        /// </summary>
        private void drawEditorText(int a, int b, string c)
        {
            if ( Viewer.Editor.EditingPointsStyle.PointsFont.Color == Viewer.Editor.EditingPointsStyle.PointsBackground )
                CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;

            DRAROVEL_BrushStyle brsh = CanvasBrush.Style;
            try
            {
                System.Drawing.Point wid = CanvasTextExtent( c );
                if ( brsh != DRAROVEL_BrushStyle.Clear )
                {
                    DRAROVEL_PenStyle pn = CanvasPen.Style;
                    try
                    {
                        // The background box extends 15 twips beyond the text on the left and
                        // right and matches the text height.
                        int margin = TwipsToPixels(15);

                        CanvasPen.Style = DRAROVEL_PenStyle.Clear;
                        CanvasBrush.Color = Viewer.Editor.EditingPointsStyle.PointsBackground;

                        CanvasDrawRectangle(new System.Drawing.Rectangle(a - margin, b, wid.X + 2 * margin, wid.Y));
                    }
                    finally
                    {
                        CanvasPen.Style = pn;
                    }
                }

                DRAROVEL_Color color_store = CanvasBrush.Color;
                try
                {
                    // The brush is set to the font colour and solid for the text draw, then its
                    // colour is restored in finally.
                    CanvasBrush.Color = CanvasFont.Color;
                    CanvasBrush.Style = DRAROVEL_BrushStyle.Solid;

                    CanvasDrawText(new System.Drawing.Rectangle(a, b, wid.X, wid.Y), c);
                }
                finally
                {
                    CanvasBrush.Color = color_store;
                }
            }
            finally
            {
                CanvasBrush.Style = brsh;
            }
        }

        /// <summary>
        /// Creates the editor canvas at full base-map size, makes it current, begins drawing and
        /// clears it to fully transparent.
        /// </summary>
        private void beginEditorView()
        {
            fastview = new T_CanvasEncapsulation(d2dFactory,
                                                   new SharpDX.Direct3D10.Texture2D(d3dDevice, textureDescription),
                                                   targetProperties);
            fastcanvas = fastview;
            fastview.Target.BeginDraw();
            fastview.Target.Clear(new SharpDX.Color4(0f,0f,0f,0f));
        }

        /// <summary>
        /// Same as beginEditorView, but only fastcanvas holds the new canvas, so endExtraView has
        /// to free it through fastcanvas.
        /// </summary>
        private void beginExtraView()
        {
            fastcanvas = new T_CanvasEncapsulation(d2dFactory,
                                                     new SharpDX.Direct3D10.Texture2D(d3dDevice, textureDescription),
                                                     targetProperties);

            fastcanvas.Target.BeginDraw();
            fastcanvas.Target.Clear(new SharpDX.Color4(0f,0f,0f,0f));
        }

        /// <summary>
        /// Ends the editor drawing, copies the texture into a 32-bit ARGB bitmap and draws it 1:1
        /// at the top-left of the Graphics. It then disposes the bitmap and frees fastview.
        /// </summary>
        private void endEditorView(System.Drawing.Graphics _graphics)
        {
            fastview.Target.EndDraw();

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                T_dxUtilities.Texture2DAsBitmap(fastview.Texture, bmp);
                _graphics.DrawImage(bmp,
                            LorlaRel.RTL.__Global.RectF((float)0, (float)0, (float)bmp.Width, (float)bmp.Height),
                            LorlaRel.RTL.__Global.RectF((float)0, (float)0, (float)bmp.Width, (float)bmp.Height),
                            System.Drawing.GraphicsUnit.Pixel);
            }
            finally
            {
                bmp.Dispose();

                object obj = fastview;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                fastview = (T_CanvasEncapsulation)obj;
            }
        }

        /// <summary>
        /// Same compositing as endEditorView, applied to the current canvas. _context must be a
        /// System.Drawing.Graphics, and PaintExtra restores fastcanvas afterwards.
        /// </summary>
        private void endExtraView(object _context)
        {
            fastcanvas.Target.EndDraw();

            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                T_dxUtilities.Texture2DAsBitmap(fastcanvas.Texture, bmp);
                (_context as System.Drawing.Graphics).DrawImage(bmp,
                                                           LorlaRel.RTL.__Global.RectF((float)0, (float)0, (float)bmp.Width, (float)bmp.Height),
                                                           LorlaRel.RTL.__Global.RectF((float)0, (float)0, (float)bmp.Width, (float)bmp.Height),
                                                           System.Drawing.GraphicsUnit.Pixel);
            }
            finally
            {
                bmp.Dispose();

                object obj = fastcanvas;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                fastcanvas = (T_CanvasEncapsulation)obj;
            }
        }

        /// <summary>
        /// Returns in _offset the index where part _part starts, the sum of all earlier part
        /// counts. Example: counts {4, 3, 5} give 7 for part 2. The three helpers below compute the
        /// same sum.
        /// </summary>
        private void partOffsetPolyLine(ref int _offset, int _part, int[] _parts)
        {
            int i;
            _offset = 0;

            if (_part == 0)
                return;

            for (i = 0; i <= _part - 1; i++)
            {
                _offset = _offset + _parts[i];
            }
        }

        private void partOffsetPolyLineEx(ref int _offset, int _part, int[] _parts)
        {
            int i;
            _offset = 0;

            if (_part == 0)
                return;

            for (i = 0; i <= _part - 1; i++)
            {
                _offset = _offset + _parts[i];
            }
        }

        private void partOffsetPolygon(ref int _offset, int _part, int[] _parts)
        {
            int i;
            _offset = 0;

            if (_part == 0)
                return;

            for (i = 0; i <= _part - 1; i++)
            {
                _offset = _offset + _parts[i];
            }
        }

        private void partOffsetPolygonEx(ref int _offset, int _part, int[] _parts)
        {
            int i;
            _offset = 0;

            if (_part == 0)
                return;

            for (i = 0; i <= _part - 1; i++)
            {
                _offset = _offset + _parts[i];
            }
        }
    }
}
