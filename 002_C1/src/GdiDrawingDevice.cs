/*
 * Draws barcode parts onto a System.Drawing Graphics surface: filled rectangles, outlines, text,
 * polygons and ellipses. It converts the interop types' double coordinates to the floats or ints
 * GDI+ takes. Fills, text and ellipses use the device's stored foreground colour, while
 * DrawRectangle takes its colour on each call. The full constructor copies the base class's
 * Transform onto the Graphics, so later coordinates are interpreted through it. The short
 * constructor leaves the Graphics transform as it finds it and keeps the default colours.
 */
using C1.BarCode;
using C1.Win.Interop;
using System.Drawing;
using System.Windows.Forms;
using Point = C1.Win.Interop.Point;
using Size = C1.Win.Interop.Size;

internal class GdiDrawingDevice : DrawingDeviceBase, IDrawingDevice
{
    private Graphics _gr;
    private BarCodeDirection _direction;
    private HorizontalAlignment _halign;
    private Font _font = new System.Drawing.Font(FontFamily.GenericSansSerif, 20);
    /// <summary>
    /// Only the full constructor replaces these colours, so a device made with the short
    /// constructor draws in black and reports white as its background.
    /// </summary>
    private Color _invertColor = Color.White;
    private Color _foreColor = Color.Black;

    public GdiDrawingDevice(Graphics gr, Font font, HorizontalAlignment halign)
        : base(BarCodeDirection.LeftToRight, Rect.Empty)
    {
        _gr = gr;
        _font = font;
        _halign = halign;
    }

    public GdiDrawingDevice(Graphics gr, BarCodeDirection direction, Rect bounds,
        Color invertColor, Color foreColor,
        Font font, HorizontalAlignment halign)
        : base(direction, bounds)
    {
        _gr = gr;
        _direction = direction;
        _invertColor = invertColor;
        _foreColor = foreColor;
        _font = font;
        _halign = halign;
        // This assignment changes the caller's Graphics object itself, so the transform stays in
        // effect for anything else drawn on it afterwards.
        _gr.Transform = this.Transform;
    }
    public Size MeasureString(string s)
    {
        SizeF size = _gr.MeasureString(s, _font);
        return new Size((double)size.Width, (double)size.Height);
    }
    public void FillRectangle(Rect rect)
    {
        using (SolidBrush brush = new SolidBrush(_foreColor))
        {
            // Each fill creates and disposes its own brush, so changing the colour fields would
            // take effect on the next call.
            _gr.FillRectangle(brush, (float)rect.TopLeft.X, (float)rect.TopLeft.Y, (float)rect.Size.Width, (float)rect.Size.Height);
        }
    }
    public void DrawRectangle(Rect rect, int lineWidth, Color color)
    {
        using (Pen pen = new Pen(color, lineWidth))
        {
            // Unlike the float-based fills, outline coordinates are truncated to whole units here,
            // so fractional positions snap toward zero.
            _gr.DrawRectangle(pen, (int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
        }
    }
    public void DrawString(string s, Point p)
    {
        using (SolidBrush brush = new SolidBrush(_foreColor))
        {
            // For right alignment the anchor moves right by the measured text width, and Far
            // alignment makes the string end at that anchor. For example, 40-wide text at X=10 is
            // anchored at 50 and spans roughly 10 to 50. NoClip keeps it from being cut at layout
            // bounds.
            if (_halign == HorizontalAlignment.Right)
            {
                Size size = MeasureString(s);
                _gr.DrawString(s, _font, brush, (float)p.X + (float)size.Width, (float)p.Y, new StringFormat(StringFormatFlags.NoClip)
                {
                    LineAlignment = StringAlignment.Near,
                    Alignment = StringAlignment.Far
                });
            }
            else
            {
                _gr.DrawString(s, _font, brush, (float)p.X, (float)p.Y);
            }
        }
    }
    public void FillPolygon(Point[] p)
    {
        using (SolidBrush brush = new SolidBrush(_foreColor))
        {
            System.Drawing.PointF[] po = new System.Drawing.PointF[p.Length];
            // Interop points hold doubles, so each one is narrowed to a GDI+ PointF before
            // filling.
            for (int i = 0; i < p.Length; i++) po[i] = new System.Drawing.PointF((float)p[i].X, (float)p[i].Y);
            _gr.FillPolygon(brush, po);
        }
    }

    public void DrawEllipse(Point center, double radiusX, double radiusY, double lineWidth)
    {
        using (Pen pen = new Pen(_foreColor, (float)lineWidth))
        {
            // GDI+ wants the bounding box, so the centre is shifted up and left by the radii and
            // the size is twice each radius.
            _gr.DrawEllipse(pen,
                (float)center.X - (float)radiusX,
                (float)center.Y - (float)radiusY,
                (float)radiusX * 2f,
                (float)radiusY * 2f);
        }
    }

    public Font Font
    {
        get { return _font; }
    }
    public Color ForegroundColor
    {
        get { return _foreColor; }
    }
    public Color BackgroundColor
    {
        get { return _invertColor; }
    }
}
