using System;
using C1.Win.Interop;
using C1.BarCode;

/// <summary>
/// Measure-only device: it forwards MeasureString and ignores every drawing call, so layouts can be
/// sized without painting.
/// </summary>
internal class DrawingDeviceWrapper: IDrawingDevice
{
    private readonly IDrawingDevice _device;

    public DrawingDeviceWrapper(IDrawingDevice device)
    {
        // The device is checked here, unlike in ScaledDrawingDevice.
        if (device == null)
        {
            throw new ArgumentNullException("device");
        }

        _device = device;
    }

    /// <summary>
    /// Returns the width of the specified string and the height of specified string
    ///   with the specified font. 
    /// </summary>
    /// <param name="text">string to be measured ，the null value has an exception.</param>
    /// <returns>the width of the specified string and the height of specified string
    ///   with the specified font</returns>
    public Size MeasureString(string text)
    {
        return _device.MeasureString(text);
    }

    /// <summary>
    /// Ignores the fill request.
    /// </summary>
    /// <param name="r">the rectangle to be filled (x,y,width,height)</param>
    public void FillRectangle(Rect r)
    {
    }

    /// <summary>
    /// Ignores the text drawing request.
    /// </summary>
    /// <param name="s">the text string</param>
    /// <param name="pt">the position of the upper-left corner of the drawn text</param>
    public void DrawString(string s, Point pt)
    {
    }

    /// <summary>
    /// Ignores the polygon drawing request.
    /// </summary>
    /// <param name="p">an array of points defining the polygon.</param>
    public void FillPolygon(Point[] p)
    {
    }

    /// <summary>
    /// Ignores the ellipse drawing request.
    /// </summary>
    /// <param name="p">The upper-left corner of the rectangle that defines the ellipse</param>
    /// <param name="w">The width of the rectangle that defines the ellipse</param>
    /// <param name="h">The height of the rectangle that defines the ellipse</param>
    /// <param name="thick">The thickness of the ellipse border</param>
    public void DrawEllipse(Point p, double w, double h, double thick)
    {
    }

    /// <summary>
    /// Ignores the rectangle drawing request.
    /// </summary>
    /// <param name="rect">The rectangle to draw.</param>
    /// <param name="thick">The thick of the rectangle border.</param>
    /// <param name="color">The color of rectangle foreground.</param>
    public void DrawRectangle(Rect rect, int thick, System.Drawing.Color color)
    {
    }
}
