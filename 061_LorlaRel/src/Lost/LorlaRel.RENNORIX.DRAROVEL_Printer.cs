using System;
using System.Drawing;
using System.Drawing.Printing;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Printer of the WinForms print manager: wraps a PrintDocument and gives the page metrics in
    /// device pixels of the page being printed (the canvas handed over by SetPrinter).
    /// DRAROVEL_PrinterPreview derives from it to print into a bitmap.
    /// </summary>
    public partial class DRAROVEL_Printer : DRAROVEL_ObjectDisposable, IGIS_Printer
    {
        protected internal PrintDocument FPrinter;
        protected internal Graphics FCanvas;
        protected internal bool FVirtualPrinter;
        protected internal int FPageNumber;

        /// <summary>
        /// Creates a printer on the given document; null leaves it without a document.
        /// </summary>
        public DRAROVEL_Printer(PrintDocument _printer)
            : base()
        {
            FPrinter = _printer;
            FVirtualPrinter = false;
            FPageNumber = 0;
        }

        protected internal override void doDestroy()
        {
            // The document and the canvas belong to the caller and to the print event.
            FCanvas = null;
            FPrinter = null;
            base.doDestroy();
        }

        /// <summary>
        /// Page settings of the document; its default settings until printing starts.
        /// </summary>
        protected PageSettings pageSettings()
        {
            return FPrinter.DefaultPageSettings;
        }

        // Resolution of the canvas being printed, else of the printer.
        protected internal virtual int fget_PpiX()
        {
            if (FCanvas != null)
                return (int)Math.Round(FCanvas.DpiX);
            int res = pageSettings().PrinterResolution.X;
            return res > 0 ? res : 100;
        }

        protected internal virtual int fget_PpiY()
        {
            if (FCanvas != null)
                return (int)Math.Round(FCanvas.DpiY);
            int res = pageSettings().PrinterResolution.Y;
            return res > 0 ? res : 100;
        }

        // Page metrics: the page settings are in hundredths of an inch.
        protected internal virtual int fget_PageWidth()
        {
            return pageSettings().Bounds.Width * fget_PpiX() / 100;
        }

        protected internal virtual int fget_PageHeight()
        {
            return pageSettings().Bounds.Height * fget_PpiY() / 100;
        }

        protected internal virtual Size fget_PageSize()
        {
            return new Size(fget_PageWidth(), fget_PageHeight());
        }

        /// <summary>
        /// The area inside the margins, with its origin at the top-left margin.
        /// </summary>
        protected internal virtual Rectangle fget_PrintArea()
        {
            PageSettings ps = pageSettings();
            Rectangle page = ps.Bounds;
            int width = page.Width - ps.Margins.Left - ps.Margins.Right;
            int height = page.Height - ps.Margins.Top - ps.Margins.Bottom;
            return LorlaRel.RTL.__Global.Rect(0, 0, width * fget_PpiX() / 100, height * fget_PpiY() / 100);
        }

        // A document printed through PrintDocument is cancelled in its PrintPage event, not here.
        protected internal virtual bool fget_Aborted()
        {
            return false;
        }

        protected internal virtual String fget_Title()
        {
            return FPrinter != null ? FPrinter.DocumentName : "";
        }

        protected internal virtual void fset_Title(String _value)
        {
            if (FPrinter != null)
                FPrinter.DocumentName = _value;
        }

        /// <summary>
        /// Canvas of the page being printed (PrintPageEventArgs.Graphics).
        /// </summary>
        public virtual void SetPrinter(Graphics _canvas)
        {
            FCanvas = _canvas;
        }

        /// <summary>
        /// Begins a print job: page numbering starts again.
        /// </summary>
        public virtual void BeginDoc()
        {
            FPageNumber = 0;
        }

        /// <summary>
        /// Ends a print job: the canvas belongs to the finished print event.
        /// </summary>
        public virtual void EndDoc()
        {
            FCanvas = null;
        }

        /// <summary>
        /// Begins a new page.
        /// </summary>
        public virtual void NewPage()
        {
            FPageNumber++;
        }

        public PrintDocument Printer { get { return FPrinter; } }
        public bool VirtualPrinter { get { return FVirtualPrinter; } }
        public int PageNumber { get { return fget_PageNumber(); } set { fset_PageNumber(value); } }
        public int PpiX { get { return fget_PpiX(); } }
        public int PpiY { get { return fget_PpiY(); } }
        public int PageWidth { get { return fget_PageWidth(); } }
        public int PageHeight { get { return fget_PageHeight(); } }
        public Size PageSize { get { return fget_PageSize(); } }
        public Rectangle PrintArea { get { return fget_PrintArea(); } }
        public bool Aborted { get { return fget_Aborted(); } }
        public String Title { get { return fget_Title(); } set { fset_Title(value); } }
    }
}
