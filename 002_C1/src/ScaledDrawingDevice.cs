using C1.Win.Interop;
using C1.BarCode;

/// <summary>
/// The scale factors multiply measured sizes and divide drawing coordinates, turning layout units
/// back into device units.
/// </summary>
internal sealed class ScaledDrawingDevice: IDrawingDevice
{
    private readonly IDrawingDevice _device;
    private readonly double _scaleWidth, _scaleHeight;

    public ScaledDrawingDevice(IDrawingDevice device, double scaleWidth, double scaleHeight)
    {
        _device = device;
        _scaleWidth = scaleWidth;
        _scaleHeight = scaleHeight;
    }

    /// <summary>
    /// Returns the width of the specified string and the height of specified string
    ///   with the specified font. 
    /// </summary>
    /// <returns>the width of the specified string and the height of specified string
    ///   with the specified font</returns>
    public Size MeasureString(string text)
    {
        Size size = _device.MeasureString(text);
        return new Size(size.Width * _scaleWidth, size.Height * _scaleHeight);
    }

    /// <summary>
    ///  Description:  Fill the rectangle (X,Y,Width,Height) with the current brush. 
    /// </summary>
    /// <param name="r">the rectangle to be filled (x,y,width,height)</param>
    public void FillRectangle(Rect r)
    {
        // A zero width scale is replaced by 1 only here; the height scale and the other methods
        // divide without any such guard.
        _device.FillRectangle(new Rect(
            r.X / (_scaleWidth == 0 ? 1 : _scaleWidth),
            r.Y / (_scaleHeight),
            r.Width / (_scaleWidth == 0 ? 1 : _scaleWidth),
            r.Height / _scaleHeight));
    }

    /// <summary>
    /// Description:  Draw the specified text string in the current font, color, and brush
    ///   at the specified location. 
    /// </summary>
    /// <param name="s">the text string</param>
    /// <param name="pt">the position of the upper-left corner of the drawn text</param>
    public void DrawString(string s, Point pt)
    {
        _device.DrawString(
            s,
            new Point(pt.X / _scaleWidth, pt.Y / _scaleHeight));
    }

    /// <summary>
    /// Description:  Draws a polygon, defined by an array of points, using the current 
    /// color and pen. 
    /// </summary>
    /// <param name="p">an array of points defining the polygon.</param>
    public void FillPolygon(Point[] p)
    {
        Point[] p2 = new Point[p.Length];
        for (int i = 0; i < p.Length; ++i)
        {
            Point t = p[i];
            p2[i] = new Point(t.X / _scaleWidth, t.Y / _scaleHeight);
        }
        _device.FillPolygon(p2);
    }

    /// <summary>
    /// Draws an ellipse defined by a bounding rectangle.
    /// </summary>
    /// 
    public void DrawEllipse(Point p, double w, double h, double thick)
    {
        // The border thickness is divided by the mean of the two scale factors.
        _device.DrawEllipse(
            new Point(p.X / _scaleWidth, p.Y / _scaleHeight),
            w / _scaleWidth, h / _scaleHeight,
            thick / ((_scaleWidth + _scaleHeight) / 2));
    }

    /// <summary>
    /// Draws a rectangle specified by a pair of coordinates, a width, and a height. 
    /// </summary>
    public void DrawRectangle(Rect rect, int thick, System.Drawing.Color color)
    {
        _device.DrawRectangle(
            new Rect(rect.X / _scaleWidth,
                rect.Y / _scaleHeight,
                rect.Width / _scaleWidth,
                rect.Height / _scaleHeight),
            thick, color);
    }

    public void Flush()
    {
    }
}
