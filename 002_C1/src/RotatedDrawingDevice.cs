/*
 * Adds no members; constructing it only sets up the base's rotation transform.
 */
using System.Drawing.Drawing2D;
using C1.Win.Interop;
using C1.BarCode;

internal sealed class RotatedDrawingDevice : DrawingDeviceBase
{
    public RotatedDrawingDevice(BarCodeDirection direction, Rect bounds) : base(direction, bounds)
    {
    }
}
