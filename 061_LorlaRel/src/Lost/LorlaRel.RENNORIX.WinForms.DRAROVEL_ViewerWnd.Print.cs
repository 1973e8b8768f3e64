using System;
using System.Drawing;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// The page event of the window's prints (handed to the print manager by Print) and the map
    /// printed into a rectangle of the page from inside that event.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd
    {
        private DRAROVEL_PrintPageEvent FPrintPage;

        /// <summary>
        /// Raised for each page printed by Print or previewed; a handler lays out the page itself
        /// (the standard page is then not printed).
        /// </summary>
        public event DRAROVEL_PrintPageEvent PrintPage {
            add    { FPrintPage += value; }
            remove { FPrintPage -= value; }
        }

        /// <summary>
        /// The page handler handed to a print manager, or null when no PrintPage handler is set.
        /// </summary>
        internal DRAROVEL_PrintPageEvent printPageHandler()
        {
            return FPrintPage == null ? null : new DRAROVEL_PrintPageEvent( doPrintPage );
        }

        private void doPrintPage( object _sender, DRAROVEL_PrintPageEventArgs _e )
        {
            DRAROVEL_PrintManagerAbstract old = DRAROVEL_GDI.PrintManager;
            DRAROVEL_GDI.PrintManager = _e.PrintManager;
            try {
                DRAROVEL_PrintPageEvent handler = FPrintPage;
                if ( handler != null )
                    handler( this, _e );
            }
            finally {
                DRAROVEL_GDI.PrintManager = old;
            }
        }

        /// <summary>
        /// Prints the map of the extent into the rectangle of the page being printed, through the
        /// print manager whose page event runs; the scale used is returned in _scale.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_GDI.PrintMap( fGIS_IView, _rect, _extent, ref _scale );
        }
    }

    /// <summary>
    /// The printer of the page being printed.
    /// </summary>
    public partial class DRAROVEL_PrintPageEventArgs
    {
        /// <summary>Printer of the page.</summary>
        public DRAROVEL_Printer Printer {
            get { return pPrintManager == null ? null : pPrintManager.FTGISPrinter; }
        }
    }

    /// <summary>
    /// The scale bar printed into a rectangle of the page being printed.
    /// </summary>
    public partial class DRAROVEL_ControlScale
    {
        /// <summary>
        /// Prints the scale bar into the rectangle of the page, through the print manager whose
        /// page event runs, at the scale the map was printed with.
        /// </summary>
        public void PrintRect( DRAROVEL_GDI _canvas, Rectangle _rect, double _scale )
        {
            DRAROVEL_PrintManagerAbstract manager = DRAROVEL_GDI.PrintManager;
            if ( manager != null )
                manager.DrawControl( this, _rect, _scale );
        }
    }
}

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Resolution of the printer under its device name.
    /// </summary>
    public partial class DRAROVEL_Printer
    {
        /// <summary>Horizontal resolution (same as PpiX).</summary>
        public int DpiX { get { return PpiX; } }

        /// <summary>Vertical resolution (same as PpiY).</summary>
        public int DpiY { get { return PpiY; } }
    }

    public partial class DRAROVEL_GDI
    {
        /// <summary>
        /// Prints the viewer's map of the extent into the rectangle through the print manager whose
        /// page event runs; outside a page event nothing is drawn.
        /// </summary>
        internal static void PrintMap( IGIS_Viewer _viewer, Rectangle _rect, DRAROVEL_Extent _extent, ref double _scale )
        {
            DRAROVEL_PrintManagerAbstract manager = PrintManager;
            if ( manager != null && _viewer != null )
                manager.DrawMap( _viewer, _extent, _rect, ref _scale );
        }
    }
}
