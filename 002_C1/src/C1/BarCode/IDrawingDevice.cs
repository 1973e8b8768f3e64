using C1.Win.Interop;

namespace C1.BarCode
{
    /// <summary>
    /// Drawing surface used to render bar codes.
    /// </summary>
    internal interface IDrawingDevice
    {
        /// <summary>
        /// Returns size in the same units that the drawing methods take.
        /// </summary>
        Size MeasureString(string text);

        void FillRectangle(Rect r);

        void DrawString(string s, Point pt);

        void FillPolygon(Point[] p);

        void DrawEllipse(Point p, double w, double h, double thick);

        void DrawRectangle(Rect rect, int thick, System.Drawing.Color color);
    }
}
