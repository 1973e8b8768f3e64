// Stand-in: the PDF renderer. The renderer itself is not in the tree; the PDF writer that it draws
// into (DRAROVEL_Pdf, DRAROVEL_PdfPage, DRAROVEL_PdfCanvas) and its pen, font and layer helpers
// (Internal.PdfPen, PdfFont, PdfLayer) are built. Its callers name the class (the PDF legend export
// DRAROVEL_PrintLegendPdf takes one; the helpers take one as the renderer that they prepare for).
// Creating it raises EGIS_Exception.
using System;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// The PDF renderer; not available here.
    /// </summary>
    public class DRAROVEL_RendererPdf : DRAROVEL_RendererAbstract
    {
        /// <summary>
        /// Raises EGIS_Exception: the PDF renderer is not in the tree.
        /// </summary>
        public DRAROVEL_RendererPdf()
        {
            // The base constructor has already run when this line throws, so whatever it does
            // happens before the exception. No instance is ever returned, so the overrides below
            // cannot be reached through a constructed object.
            throw notAvailable();
        }

        /// <summary>
        /// Returns the exception rather than throwing it, so each member can write throw
        /// notAvailable(). The compiler then sees a throw as the end of every path, and members
        /// with a return type need no return statement.
        /// </summary>
        private static EGIS_Exception notAvailable()
        {
            // Every member raises this same message, source and code 0, so a caller catching
            // EGIS_Exception sees one uniform error whichever member it called.
            return new EGIS_Exception( "the PDF renderer is not available", "DRAROVEL_RendererPdf", 0 );
        }

        /// <summary>
        /// CreateInstance throws too, so code that gets new renderers through CreateInstance fails
        /// here as well.
        /// </summary>
        public override DRAROVEL_RendererAbstract CreateInstance() { throw notAvailable(); }
        public override void PrepareHourglassContext() { throw notAvailable(); }
        public override void Update() { throw notAvailable(); }
        public override void RenderShape(object _shp, bool _selectionOnly, DRAROVEL_RendererMultipassMode _outlineMode) { throw notAvailable(); }
        public override void RenderShape(object _shp, object _source, bool _selectionOnly, DRAROVEL_RendererMultipassMode _outlineMode) { throw notAvailable(); }
        public override void RenderLabel(object _shp) { throw notAvailable(); }
        /// <summary>
        /// The exception is raised before anything is written, so the ref array comes back as it
        /// was passed.
        /// </summary>
        public override void RenderLabel(object _shp, ref System.Drawing.Point[] _points) { throw notAvailable(); }
        public override void RenderChart(object _shp) { throw notAvailable(); }
        public override void RenderShapeFlashed(object _shp) { throw notAvailable(); }
        public override object RenderBitmapBegin() { throw notAvailable(); }
        public override void RenderBitmapEnd(object _handle) { throw notAvailable(); }
        public override void RenderBitmap(object _handle, int[] _bmp, System.Drawing.Point _size, System.Drawing.Rectangle _dst, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order) { throw notAvailable(); }
        public override void RenderBitmap(object _handle, DRAROVEL_Bitmap _bmp, System.Drawing.Rectangle _dst, bool _antialias) { throw notAvailable(); }
        public override void RenderEditor(object _context) { throw notAvailable(); }
        public override void AfterDraw() { throw notAvailable(); }
        public override void PaintExtra(object _sender, object _context, DRAROVEL_RendererEvent _event) { throw notAvailable(); }
        public override void PaintExtra(object _sender, object _context, DRAROVEL_PaintEvent _event) { throw notAvailable(); }
        public override void LockTransparent(int _transparency) { throw notAvailable(); }
        public override void UnlockTransparent() { throw notAvailable(); }
        public override void Flush() { throw notAvailable(); }
        public override string FriendlyName() { throw notAvailable(); }
        public override object CanvasNative() { throw notAvailable(); }
        /// <summary>
        /// None of the ref arguments is assigned before the throw, so they keep the caller's
        /// values.
        /// </summary>
        public override void CanvasFontMetrics(ref char _break_char, ref int _height, ref int _ascent, ref bool _true_type) { throw notAvailable(); }
        public override float CanvasTextBaseline(string _text) { throw notAvailable(); }
        public override System.Drawing.Point CanvasTextExtent(string _text) { throw notAvailable(); }
        public override void CanvasDrawText(System.Drawing.Rectangle _rect, string _text) { throw notAvailable(); }
        public override void CanvasDrawLine(int _x1, int _y1, int _x2, int _y2) { throw notAvailable(); }
        public override void CanvasDrawPolyLine(System.Drawing.Point[] _points) { throw notAvailable(); }
        public override void CanvasDrawPolyLine(System.Drawing.PointF[] _points) { throw notAvailable(); }
        public override void CanvasDrawPolyLine(System.Drawing.Point[] _points, int _count) { throw notAvailable(); }
        public override void CanvasDrawPolyLine(System.Drawing.PointF[] _points, int _count) { throw notAvailable(); }
        public override void CanvasDrawPolyLine(System.Drawing.Point[] _points, int[] _parts) { throw notAvailable(); }
        public override void CanvasDrawPolyLine(System.Drawing.PointF[] _points, int[] _parts) { throw notAvailable(); }
        public override void CanvasDrawRectangle(System.Drawing.Rectangle _rect) { throw notAvailable(); }
        public override void CanvasDrawEllipse(int _x, int _y, int _width, int _height) { throw notAvailable(); }
        public override void CanvasDrawPie(double _angle_0, double _angle_1, int _radius, int _origin_x, int _origin_y) { throw notAvailable(); }
        public override void CanvasDrawArc(int _x, int _y, int _width, int _height, int _startX, int _startY, int _endX, int _endY) { throw notAvailable(); }
        public override void CanvasDrawArc(int _x, int _y, int _radius, float _startAngle, float _sweepAngle) { throw notAvailable(); }
        public override void CanvasDrawPolygon(System.Drawing.Point[] _points) { throw notAvailable(); }
        public override void CanvasDrawPolygon(System.Drawing.PointF[] _points) { throw notAvailable(); }
        public override void CanvasDrawPolygon(System.Drawing.Point[] _points, int _count) { throw notAvailable(); }
        public override void CanvasDrawPolygon(System.Drawing.PointF[] _points, int _count) { throw notAvailable(); }
        public override void CanvasDrawPolygon(System.Drawing.Point[] _points, int[] _parts) { throw notAvailable(); }
        public override void CanvasDrawPolygon(System.Drawing.PointF[] _points, int[] _parts) { throw notAvailable(); }
        public override void CanvasDrawBitmap(int[] _bmp, System.Drawing.Point _size, System.Drawing.Rectangle _dst, DRAROVEL_BitmapFormat _format, DRAROVEL_BitmapLinesOrder _order) { throw notAvailable(); }
        public override void CanvasDrawBitmap(DRAROVEL_Bitmap _bmp, System.Drawing.Rectangle _dst) { throw notAvailable(); }
        public override void CanvasSetTransformation(double _angle, int _origin_x, int _origin_y) { throw notAvailable(); }
        public override void CanvasClearTransformation() { throw notAvailable(); }
        /// <summary>
        /// The property accessors throw as well, so reading or setting BitmapFactory, CanvasFont,
        /// CanvasPen, CanvasBrush or Info raises the same exception.
        /// </summary>
        protected internal override DRAROVEL_BitmapFactory fget_BitmapFactory() { throw notAvailable(); }
        protected internal override DRAROVEL_Font fget_CanvasFont() { throw notAvailable(); }
        protected internal override void fset_CanvasFont(DRAROVEL_Font _value) { throw notAvailable(); }
        protected internal override DRAROVEL_Pen fget_CanvasPen() { throw notAvailable(); }
        protected internal override void fset_CanvasPen(DRAROVEL_Pen _value) { throw notAvailable(); }
        protected internal override DRAROVEL_Brush fget_CanvasBrush() { throw notAvailable(); }
        protected internal override void fset_CanvasBrush(DRAROVEL_Brush _value) { throw notAvailable(); }
        protected internal override string fget_Info() { throw notAvailable(); }
    }
}
