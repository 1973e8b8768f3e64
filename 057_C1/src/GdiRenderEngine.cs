/*
 * Draws chart primitives onto a GDI+ Graphics supplied through SetGraphics, converting the chart's
 * double coordinates to floats: lines, polylines, polygons, rectangles, ellipses, pie and donut
 * segments, images and text. Drawing state is kept between calls: one Pen for strokes, a default
 * SolidBrush that SetFillColor recolors, the current fill and stroke brushes, a font, a dash
 * pattern and a clip rectangle. SetGraphics must run before the fill, thickness, measuring and
 * drawing calls, because it creates the default pen, brush and font that those calls use. When a
 * clip rectangle is set, DrawLines and DrawRect also clip geometry in code through LineClipper. An
 * empty dash pattern suppresses strokes in the methods that check DrawBorders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using C1.Chart;
using System.Drawing.Drawing2D;

internal class GdiRenderEngine : IRenderEngine2, IRenderEngine, IDisposable, IImageRenderEngine, IGdiRenderEngine
{
    private Graphics _g;
    private Pen _pen;
    private SolidBrush _defbrush;
    private Font _font;
    /// <summary>
    /// Shared by MeasureVerticalString and DrawVerticalString, so vertical text is measured and
    /// drawn with the same layout.
    /// </summary>
    private StringFormat _sf = new StringFormat() { FormatFlags = StringFormatFlags.DirectionVertical };
    /// <summary>
    /// True only when this engine created _font itself, as the default in SetGraphics. Such a font
    /// is disposed when it is replaced or in Dispose, while fonts passed to SetFont are left to
    /// their owner.
    /// </summary>
    private bool _isFontCreated;

    /// <summary>
    /// Last SolidBrush passed to SetStroke, which the text methods fall back to when no fill is
    /// set. An int stroke leaves it unchanged.
    /// </summary>
    private Brush _stroke;
    /// <summary>
    /// Brush used for fills and, first, for text. It is either _defbrush or a brush handed to
    /// SetFill, and null means shapes get no fill.
    /// </summary>
    private Brush _fill;
    /// <summary>
    /// Null means a solid line and an empty array means strokes are not drawn at all (see
    /// DrawBorders). Otherwise it holds GDI+ custom dash lengths, which scale with the pen width.
    /// </summary>
    private float[] _strokePattern = null;
    /// <summary>
    /// Kept alongside the Graphics clip so DrawLines and DrawRect can clip geometry in code before
    /// handing it to GDI+.
    /// </summary>
    private _Rect? _clipRect;
    
    public Graphics Graphics
    {
        get { return _g; }
    }

    /// <summary>
    /// Replaces the pen rather than recoloring it. The old width (1 when no pen exists yet) and the
    /// stored dash pattern carry over, so a color change doesn't reset them. MiterClipped joins cut
    /// very sharp corners off at the miter limit.
    /// </summary>
    public void SetStrokeColor(int colr)
    {
        float width = 1;
        if (_pen != null)
        {
            width = _pen.Width;
            _pen.Dispose();
        }
        _pen = new Pen(Color.FromArgb(colr));
        _pen.LineJoin = LineJoin.MiterClipped;
        // #153822 keep the correct dash style
        if (_strokePattern != null && _strokePattern.Length>0)
        {
            _pen.DashStyle = DashStyle.Custom;
            _pen.DashPattern = _strokePattern;
        }
        _pen.Width = width;
    }
    /// <summary>
    /// Needs an existing pen, so SetGraphics or SetStrokeColor must have run first.
    /// </summary>
    public void SetStrokeThickness(double thickness)
    {
        _pen.Width = (float)thickness;
    }

    /// <summary>
    /// Converts the pattern to floats and applies it to the current pen at once; pens created later
    /// by SetStrokeColor pick it up from _strokePattern. An empty array sets a solid style here but
    /// also turns DrawBorders off.
    /// </summary>
    public void SetStrokePattern(double[] pattern)
    {
        if (pattern != null)
        {
            int len = pattern.Length;
            _strokePattern = new Single[len];
            for (int i = 0; i < len; i++)
            {
                _strokePattern[i] = (float)pattern[i];
            }
        }
        else
        {
            _strokePattern = null;
        }
        if (_pen != null)
        {
            // #153822 keep the correct dash style
            if (_strokePattern != null && _strokePattern.Length > 0)
            {
                _pen.DashStyle = DashStyle.Custom;
                _pen.DashPattern = _strokePattern;
            }
            else
            {
                _pen.DashStyle = DashStyle.Solid;
            }
        }
    }

    /// <summary>
    /// Recolors the shared default brush in place and makes it the fill, so no new brush is
    /// allocated per color.
    /// </summary>
    public void SetFillColor(int colr)
    {
        _defbrush.Color = Color.FromArgb(colr);
        _fill = _defbrush;
    }

    public object SetOpacity(object fill, double value)
    {
        return RenderUtils.SetOpacity(fill, value);
    }

    public void SetFont(object font)
    {
        var f = font as Font;
        if (f != null)
        {
            if (_font != null && _isFontCreated)
            {
                _font.Dispose();
            }
            _font = f;
            _isFontCreated = false;
        }
    }

    /// <summary>
    /// An int is taken as an ARGB color. A SolidBrush is stored for text and its color copied into
    /// a new pen. Any other object, or null, clears _stroke and makes the pen transparent, which
    /// DrawPolygon checks to skip its outline.
    /// </summary>
    public void SetStroke(object stroke)
    {
        if (stroke is int)
        {
            SetStrokeColor((int)stroke);
        }
        else
        {
            _stroke = stroke as SolidBrush;
            if (_stroke != null)
            {
                SetStrokeColor(((SolidBrush)_stroke).Color.ToArgb());
            }
            else
            {
                _pen.Color = Color.Transparent;
            }
        }
    }

    /// <summary>
    /// An int recolors the default brush. Otherwise the object becomes the fill only if it is a
    /// Brush, so null or a non-brush value clears the fill.
    /// </summary>
    public void SetFill(object fill)
    {
        if (fill is int)
        {
            SetFillColor((int)fill);
        }
        else
        {
            _fill = fill as Brush;
        }
    }

    /// <summary>
    /// Creates the pen, default brush and font only once; later calls just switch the target
    /// Graphics and keep all drawing state.
    /// </summary>
    public void SetGraphics(Graphics graphics)
    {
        _g = graphics;
        if (_pen == null)
        {
            _pen = new Pen(Color.Black);
        }
        if (_defbrush == null)
        {
            _defbrush = new SolidBrush(Color.Gray);
        }
        if (_font == null)
        {
            _font = new Font(FontFamily.GenericSansSerif, 10f);
            _isFontCreated = true;
        }
    }

    //line & line plot
    public void DrawLine(double left, double top, double right, double bottom)
    {
        if (DrawBorders)
        {
            _g.DrawLine(_pen, (float)left, (float)top, (float)right, (float)bottom);
        }
    }
    /// <summary>
    /// Needs at least two points. With a clip rectangle, the polyline is split into the visible
    /// runs LineClipper returns, each of at least two points. Each run is drawn separately, so
    /// hidden parts leave gaps instead of joining.
    /// </summary>
    public void DrawLines(double[] x, double[] y)
    {
        int len = x.Length;
        if (len<2)
        {
            return;
        }
        // do not render strokes unless requested
        if (!DrawBorders)
        {
            return;
        }
        if (_clipRect != null)
        {
            var pointsSeg = LineClipper.ClipPolyline(x, y, _clipRect.Value);
            foreach (var item in pointsSeg)
            {
                _g.DrawLines(_pen, item);
            }
        }
        else
        {
            var ps = new PointF[len];
            for (int i = 0; i < len; i++)
            {
                float xx = (float)x[i];
                float yy = (float)y[i];

                ps[i] = new PointF(xx, yy);
            }

            _g.DrawLines(_pen, ps);
        }
    }

    /// <summary>
    /// Uses neither the stored clip rectangle nor DrawBorders. Beyond 2000 points it draws in
    /// chunks of up to 2001 points, each chunk starting on the last point of the one before, so the
    /// line stays joined.
    /// </summary>
    public void DrawPolyline(IList<double> x, IList<double> y)
    {
        var len = x.Count;
        if (len < 2)
        {
            return;
        }
        if (len > 2000)
        {
            PointF[] pS = new PointF[2001];
            int ci = 0;
            int ci2 = 0;
            // Example with 4500 points: chunks cover indices 0–2000, then 2000–4000, then
            // 4000–4499. For the last chunk ci is capped at len - 1 and a 500-point array is
            // allocated, so no points from the previous chunk remain in it.
            for (int i = 0; i < len - 1; i = i + 2000)
            {
                ci = i + 2000;
                if (ci >= len)
                {
                    ci = len - 1;
                    pS = new PointF[ci - i + 1];
                }
                ci2 = ci - i + 1;
                for (int j = 0; j < ci2; j++)
                {
                    pS[j] = new PointF((float)x[i + j], (float)y[i + j]);
                }
                _g.DrawLines(_pen, pS);
            }
            return;
        }

        PointF[] ps = new PointF[len];
        for (int i = 0; i < len; i++)
        {
            var xx = (float)x[i];
            var yy = (float)y[i];
            ps[i] = new PointF(xx, yy);
        }
        _g.DrawLines(_pen, ps);
    }

    /// <summary>
    /// Fills with the current fill brush when one is set, then outlines unless the pen is
    /// transparent or DrawBorders is off. Fewer than two points draws nothing, and exceptions
    /// thrown while drawing are caught and ignored.
    /// </summary>
    public void DrawPolygon(double[] x, double[] y)
    {
        try
        {

            var len = x.Length;
            if (len < 2)
            {
                return;
            }
            var ps = new PointF[len];
            for (int i = 0; i < len; i++)
            {
                ps[i] = new PointF((float)x[i], (float)y[i]);
            }

            if (_fill != null)
            {
                _g.FillPolygon(_fill, ps);
            }


            if (_pen.Color != Color.Transparent)
            {
                // do not render strokes unless requested
                if (DrawBorders)
                {
                    _g.DrawPolygon(_pen, ps);
                }
            }
        }
        catch(Exception e)
        {

        }
    }

    //image render
    public void DrawImage(object image, double x, double y, double w, double h)
    {
        var img = image as Image;
        if (img != null)
        {
            _g.DrawImage(img, (int)x, (int)y, (int)w, (int)h);
        }
    }

    //shapes
    public void DrawRect(double x, double y, double w, double h)
    {
        // Fill needs both a non-zero default brush color and a fill brush. The border needs a
        // non-zero pen color and DrawBorders.
        int b = _defbrush.Color.ToArgb();
        int lc = _pen.Color.ToArgb();

        // 117833 avoid exceptions in GDI+
        if (_clipRect != null)
        {
            // When a tested corner lies outside the clip, only the part inside the clip is filled,
            // while the border is drawn from the full rectangle as a polygon with GDI+ errors
            // ignored. If the rectangle and clip don't overlap, nothing is drawn.
            bool isOut = false;
            if (!_clipRect.Value.Contains(x, y) || !_clipRect.Value.Contains(x + w, y + w))
            {
                isOut = true;

                var rect = new _Rect(x, y, w, h);
                var interseRect = _Rect.Intersect(_clipRect.Value, rect);
                if (interseRect != _Rect.Empty)
                {
                    if (b != 0 && _fill != null)
                    {
                        _g.FillRectangle(_fill, (float)interseRect.Left, (float)interseRect.Top, (float)interseRect.Width, (float)interseRect.Height);
                    }
                    // don't use the interseRect to render border, since it's incorrect.
                    if (lc != 0 && DrawBorders)
                    {
                        try
                        {
                            _g.DrawPolygon(_pen, new PointF[] { new PointF((float)x, (float)y), 
                                                                new PointF((float)(x+w),(float)y), 
                                                                new PointF((float)(x+w),(float)(y+h)), 
                                                                new PointF((float)x,(float)(y+h))});
                        }
                        catch
                        { }
                    }
                }
            }
            // The rectangle is judged to be inside the clip, so it is drawn normally.
            if (!isOut)
            {
                if (b != 0 && _fill != null)
                {
                    _g.FillRectangle(_fill, (float)x, (float)y, (float)w, (float)h);
                }
                if (lc != 0 && DrawBorders)
                {
                    _g.DrawRectangle(_pen, (float)x, (float)y, (float)w, (float)h);
                }
            }
        }
        else
        {
            if (b != 0 && _fill != null)
            {
                _g.FillRectangle(_fill, (float)x, (float)y, (float)w, (float)h);
            }
            if (lc != 0 && DrawBorders)
            {
                _g.DrawRectangle(_pen, (float)x, (float)y, (float)w, (float)h);
            }
        }
    }

    /// <summary>
    /// Converts centre and radii to a bounding box: cx=50, cy=40, rx=10, ry=5 gives x=40, y=35,
    /// w=20, h=10.
    /// </summary>
    public void DrawEllipse(double cx, double cy, double rx, double ry)
    {
        float x = (float)(cx - rx);
        float y = (float)(cy - ry);
        float w = (float)(2 * rx);
        float h = (float)(2 * ry);

        if (_defbrush.Color.ToArgb() != 0 && _fill != null)
        {
            _g.FillEllipse(_fill, x, y, w, h);
        }
        if (_pen.Color.ToArgb() != 0 && DrawBorders)
        {
            _g.DrawEllipse(_pen, x, y, w, h);
        }
    }

    /// <summary>
    /// Outlines only, with the current pen; DrawBorders is not checked.
    /// </summary>
    public void DrawRectangles(_Rect[] rects)
    {
        int len = rects.Length;
        var rs = new RectangleF[len];
        for (int i = 0; i < len; i++)
        {
            _Rect r = rects[i];
            rs[i] = new RectangleF((float)r.Left, (float)r.Top, (float)r.Width, (float)r.Height);
        }
        _g.DrawRectangles(_pen, rs);
    }
    /// <summary>
    /// Measures with the current font on the target Graphics, so the result is in that Graphics'
    /// page units.
    /// </summary>
    public _Size MeasureString(string text)
    {
        var size = _g.MeasureString(text, _font);
        return new _Size(size.Width, size.Height);
    }

    /// <summary>
    /// The layout size bounds the width, so long text wraps and the returned height grows.
    /// </summary>
    public _Size MeasureString(string text, _Size layoutRect)
    {
        var size = _g.MeasureString(text, _font, new SizeF((float)layoutRect.Width, (float)layoutRect.Height));
        return new _Size(size.Width, size.Height);
    }

    //text
    public void DrawString(string text, _Point loc)
    {
        // Text uses the fill brush, or the stroke brush when there is no fill; with neither,
        // nothing is drawn.
        Brush brush = _fill ?? _stroke;
        if (brush != null)
        {
            _g.DrawString(text, _font, brush, new PointF((float)loc.X, (float)loc.Y));
        }
    }

    public void DrawString(string text, _Rect rect, TextWrapping wrapping = TextWrapping.None)
    {
        Brush brush = _fill ?? _stroke;
        if (brush != null)
        {
            // Text is laid out inside the rectangle, so GDI+ wraps it at the rectangle's width.
            _g.DrawString(text, _font, brush, new RectangleF((float)rect.Left, (float)rect.Top, (float)rect.Width, (float)rect.Height));
        }
    }
    /// <summary>
    /// Rotates about center by -angle degrees and lifts the text by its measured height, so loc
    /// marks the text's bottom-left corner before rotation. The original transform is put back
    /// afterwards, so later drawing is unaffected.
    /// </summary>
    public void DrawStringRotated(string text, _Point loc, _Point center, double angle)
    {
        Brush brush = _fill ?? _stroke;
        if (brush != null)
        {
            var matrix1 = _g.Transform;
            using (var matrix2 = matrix1.Clone())
            {
                var sizeF = _g.MeasureString(text, _font);
                matrix2.RotateAt(-(float)angle, new PointF((float)center.X, (float)center.Y));
                _g.Transform = matrix2;
                _g.DrawString(text, _font, brush, new PointF((float)loc.X, (float)loc.Y - sizeF.Height));
                _g.Transform = matrix1;
            }
        }

    }
    /// <summary>
    /// Sets both clips at once: the GDI+ clip for pixels, and _clipRect for clipping in code in
    /// DrawLines and DrawRect. Passing null removes both.
    /// </summary>
    public void SetClipRect(_Rect? cliprect)
    {
        _clipRect = cliprect;
        if (cliprect != null)
        {
            var r = cliprect.Value;
            _g.SetClip(new RectangleF((float)r.Left, (float)r.Top, (float)r.Width, (float)r.Height));
        }
        else
        {
            _g.ResetClip();
        }
    }
    /// <summary>
    /// Angles arrive in radians and are converted to degrees for GDI+: start π/2 and sweep π give
    /// 90° and 180°. Radii below 1 draw nothing.
    /// </summary>
    public void DrawPieSegment(double cx, double cy, double r, double start, double sweep)
    {
        if (r<1)
        {
            return;
        }
        float s = (float)(start * (180.0 / Math.PI));
        float sw = (float)(sweep * (180.0 / Math.PI));
        float rr = (float)(2 * r);

        if (_defbrush.Color.ToArgb() != 0 && _fill != null)
        {
            _g.FillPie(_fill, (float)(cx - r), (float)(cy - r), rr, rr, s, sw);
        }
        if (_pen.Color.ToArgb() != 0 && DrawBorders)
        {
            // A sweep of exactly 2π is outlined as an ellipse, so no radius line appears. Round
            // joins are set only for this outline and restored after it.
            bool fullcircle = (sweep == Math.PI * 2);
            var bak = _pen.LineJoin;
            _pen.LineJoin = LineJoin.Round;
            if (fullcircle)
            {
                _g.DrawEllipse(_pen, (float)(cx - r), (float)(cy - r), rr, rr);
            }
            else
            {
                _g.DrawPie(_pen, (float)(cx - r), (float)(cy - r), rr, rr, s, sw);
            }
            _pen.LineJoin = bak;
        }
    }

    /// <summary>
    /// Builds one closed path: a line from the r2 circle to the r1 circle at the start angle, the
    /// r1 arc forward through the sweep, a line to the r2 circle at the end angle, and the r2 arc
    /// backward. Fill and outline therefore share one shape. Returns early when r1 is below 1.
    /// </summary>
    public void DrawDonutSegment(double cx, double cy, double r1, double r2, double start, double sweep)
    {
        if (r1<1)
        {
            return;
        }
        float s = (float)(start * (180.0 / Math.PI));
        float sw = (float)(sweep * (180.0 / Math.PI));
        float w = (float)(r1 * 2);
        float w2 = (float)(r2 * 2);

        PointF p1 = new PointF((float)cx, (float)cy);
        p1.X += (float)(r1 * Math.Cos(start));
        p1.Y += (float)(r1 * Math.Sin(start));
        double e = start + sweep;
        PointF p2 = new PointF((float)cx, (float)cy);
        p2.X += (float)(r1 * Math.Cos(e));
        p2.Y += (float)(r1 * Math.Sin(e));
        PointF p3 = new PointF((float)cx, (float)cy);
        p3.X += (float)(r2 * Math.Cos(e));
        p3.Y += (float)(r2 * Math.Sin(e));
        PointF p4 = new PointF((float)cx, (float)cy);
        p4.X += (float)(r2 * Math.Cos(start));
        p4.Y += (float)(r2 * Math.Sin(start));

        var gp = new GraphicsPath();
        gp.StartFigure();
        gp.AddLine(p4, p1);
        gp.AddArc((float)(cx - r1), (float)(cy - r1), w, w, s, sw);
        gp.AddLine(p2, p3);
        gp.AddArc((float)(cx - r2), (float)(cy - r2), w2, w2, s + sw, -sw);
        gp.CloseFigure();

        if (_defbrush.Color.ToArgb() != 0 && _fill != null)
        {
            _g.FillPath(_fill, gp);
        }
        if (_pen.Color.ToArgb() != 0 && DrawBorders)
        {
            _g.DrawPath(_pen, gp);
        }
    }

    /// <summary>
    /// Releases the pen, the default brush, and the font only if this engine created it. The
    /// Graphics passed to SetGraphics is not disposed here.
    /// </summary>
    public void Dispose()
    {
        if (_pen != null)
        {
            _pen.Dispose();
            _pen = null;
        }
        if (_defbrush != null)
        {
            _defbrush.Dispose();
            _defbrush = null;
        }
        if (_font != null)
        {
            if (_isFontCreated)
            {
                _font.Dispose();
            }
            _font = null;
        }
    }

    /// <summary>
    /// Only Bitmap textures are drawn. The TextureBrush is created per call and disposed
    /// afterwards, and its tiles line up with the Graphics origin, not with x and y.
    /// </summary>
    public void FillTiledImage(object texture, double x, double y, double w, double h)
    {
        Bitmap img = texture as Bitmap;
        if (img != null)
        {
            using (var brush = new TextureBrush(img, WrapMode.Tile))
            {
                _g.FillRectangle(brush, new RectangleF((float)x, (float)y, (float)w, (float)h));
            }
        }
    }

    /// <summary>
    /// Uses the vertical StringFormat with int.MaxValue as the width, so vertical text is not
    /// wrapped.
    /// </summary>
    public _Size MeasureVerticalString(string text)
    {
        var size = _g.MeasureString(text, _font, int.MaxValue, _sf);
        return new _Size(size.Width, size.Height);
    }

    public void DrawVerticalString(string text, _Point loc)
    {
        Brush brush = _fill ?? _stroke;
        if (brush != null)
        {
            _g.DrawString(text, _font, brush, new PointF((float)loc.X, (float)loc.Y), _sf);
        }
    }


    /// <summary>
    /// False only for an empty dash pattern, which callers use to get fills without strokes.
    /// </summary>
    private bool DrawBorders
    {
        get { return _strokePattern == null || _strokePattern.Length > 0; }
    }
}
