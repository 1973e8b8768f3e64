/*
 * Binds one named canvas on a PDF page to its own drawing state: a pen, brush and font, plus the
 * matching PdfPen, PdfBrush and PdfFont objects. The four constructors differ only in whether the
 * canvas gets bounds and a Topmost setting, and each ends with createObjects. doDestroy drops the
 * canvas and page references without freeing them, and frees the six objects the layer created.
 */
using System.Security.Permissions;
using System.Windows;

using LorlaRel.RENNORIX;
using D = System.Drawing;
using M = System.Windows.Media;
using RTL = LorlaRel.RTL ;
using Geometry = System.Collections .Generic ;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace Internal
{
    /// <summary>
    ///   Helper class.
    /// </summary>
    internal class PdfLayer : DRAROVEL_ObjectDisposable
    {
        internal LorlaRel.RENNORIX.DRAROVEL_PdfPage page;
        internal string canvasName;
        internal LorlaRel.RENNORIX.DRAROVEL_PdfCanvas canvas;
        internal LorlaRel.RENNORIX.DRAROVEL_Pen pen;
        internal LorlaRel.RENNORIX.DRAROVEL_Brush brush;
        internal LorlaRel.RENNORIX.DRAROVEL_Font font;
        /// <summary>
        /// Typed as object, but createObjects fills these three with a PdfPen, a PdfBrush and a
        /// PdfFont.
        /// </summary>
        internal object pdfPen;
        internal object pdfBrush;
        internal object pdfFont;
        /// <summary>
        /// Both start true in createObjects; nothing in this class clears them.
        /// </summary>
        internal bool penInvalid;
        internal bool brushInvalid;

        protected internal override void doDestroy()
        {
            // The canvas and page are not passed to FreeObject; only the references are dropped.
            canvas = null;
            page = null;
            object item = pdfFont;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            pdfFont = item;
            item = pdfBrush;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            pdfBrush = item;
            item = pdfPen;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            pdfPen = item;
            item = font;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            font = (LorlaRel.RENNORIX.DRAROVEL_Font)item;
            item = brush;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            brush = (LorlaRel.RENNORIX.DRAROVEL_Brush)item;
            item = pen;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            pen = (LorlaRel.RENNORIX.DRAROVEL_Pen)item;
            base.doDestroy();
        }

        internal void createObjects()
        {
            pen = new DRAROVEL_Pen();
            brush = new DRAROVEL_Brush();
            font = new DRAROVEL_Font();
            // The layer font starts at size 8, while a new PdfFont starts at 9.
            font.Size = 8;
            pdfPen = new PdfPen();
            pdfBrush = new PdfBrush();
            pdfFont = new PdfFont();
            penInvalid = true;
            brushInvalid = true;
        }

        public PdfLayer(string name, DRAROVEL_PdfPage pdfPage)
        {
            page = pdfPage;
            canvasName = name;
            // The canvas is created under the given name, which is also kept in canvasName.
            canvas = page.AddCanvas(name);
            createObjects();
        }

        public PdfLayer(string name, D.RectangleF bounds, DRAROVEL_PdfPage pdfPage)
        {
            page = pdfPage;
            canvasName = name;
            canvas = page.AddCanvas(name, bounds);
            createObjects();
        }

        public PdfLayer(string name, DRAROVEL_PdfPage pdfPage, bool topmost)
        {
            page = pdfPage;
            canvasName = name;
            canvas = page.AddCanvas(name);
            canvas.Topmost = topmost;
            createObjects();
        }

        public PdfLayer(string name, D.RectangleF bounds, DRAROVEL_PdfPage pdfPage, bool topmost)
        {
            page = pdfPage;
            canvasName = name;
            canvas = page.AddCanvas(name, bounds);
            canvas.Topmost = topmost;
            createObjects();
        }

    }
}
