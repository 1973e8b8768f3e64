//*****************************************************************************
//! \file LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview.cs
//! \brief WinForms print preview control (the native control that the WPF
//!        DRAROVEL_ControlPrintPreview hosts).
//*****************************************************************************

namespace LorlaRel.RENNORIX.WinForms
{
    using System ;
    using System.Drawing ;
    using System.Drawing.Printing ;
    using System.Windows.Forms ;
    using System.ComponentModel ;
    using LorlaRel.RTL ;
    using LorlaRel.RENNORIX ;

    /// <summary>
    ///   Control for managing print preview. A page is printed by a print manager into a
    ///   preview printer (a bitmap at the control's resolution) and shown as a sheet of paper.
    /// </summary>
    [Description( "Control for managing print preview." )]
    [ToolboxItem( true )]
    public class DRAROVEL_ControlPrintPreview : Panel,
                                                IGIS_Subscribe
    {
        internal IGIS_Viewer oGIS_Viewer ;
        internal object hostedBy ;
        internal Bitmap oPage ;
        internal Size oPageSize ;
        internal Rectangle oPrintArea ;
        internal bool oIsLastPage ;
        internal int oPageNumber ;
        internal DRAROVEL_PrintManagerAbstract oPrintManager ;
        internal DRAROVEL_PrintManager oDefaultPrintManager ;

        // margin around the sheet, in pixels
        internal const int PAGE_MARGIN = 10 ;

        /// <summary>
        ///   Create the control.
        /// </summary>
        public DRAROVEL_ControlPrintPreview()
            : base()
        {
            DoubleBuffered = true ;
            BackColor      = SystemColors.AppWorkspace ;
            oIsLastPage    = true ;
            oPageNumber    = 1 ;
        }

        /// <inheritdoc/>
        protected override void Dispose( bool _disposing )
        {
            if ( _disposing ) {
                GIS_Viewer = null ;
                LorlaRel.RTL.__Global.FreeObject( ref oPage ) ;
                if ( oDefaultPrintManager != null )
                    oDefaultPrintManager.Dispose() ;
                oDefaultPrintManager = null ;
            }
            base.Dispose( _disposing ) ;
        }

        #region Properties

        /// <summary>
        ///   True if the last previewed page is the last page of the printout.
        /// </summary>
        [Browsable( false )]
        public bool IsLastPage
        {
            get { return oIsLastPage ; }
        }

        /// <summary>
        ///   True if any printer is installed.
        /// </summary>
        [Browsable( false )]
        public bool IsPrinter
        {
            get { return PrinterSettings.InstalledPrinters.Count > 0 ; }
        }

        /// <summary>
        ///   Viewer to be previewed.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public IGIS_Viewer GIS_Viewer
        {
            get { return oGIS_Viewer ; }
            set {
                if ( oGIS_Viewer == value )
                    return ;
                if ( oGIS_Viewer != null )
                    oGIS_Viewer.UnSubscribe( this as IGIS_Subscribe ) ;
                oGIS_Viewer = value ;
                if ( oGIS_Viewer != null )
                    oGIS_Viewer.Subscribe( this as IGIS_Subscribe ) ;
            }
        }

        /// <summary>
        ///   An instance of object hosting this component.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public object HostedBy
        {
            get { return hostedBy ; }
            set { hostedBy = value ; }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        ///   Preview specific page of the document printed by its own print page handlers.
        /// </summary>
        /// <param name="_printer">print document</param>
        /// <param name="_pageNumber">page number</param>
        /// <returns>name of the printer used for the preview</returns>
        public string Preview( PrintDocument _printer, int _pageNumber )
        {
            return Preview( _pageNumber, _printer, null ) ;
        }

        /// <summary>
        ///   Preview specific page.
        /// </summary>
        /// <param name="_pageNumber">page number</param>
        /// <param name="_printer">print document or null for the default printer</param>
        /// <param name="_printManager">print manager or null for the default one</param>
        /// <returns>name of the printer used for the preview</returns>
        public string Preview( int _pageNumber, PrintDocument _printer,
                               DRAROVEL_PrintManagerAbstract _printManager
                             )
        {
            double scale = 0 ;
            return Preview( _pageNumber, _printer, _printManager, null, ref scale ) ;
        }

        /// <summary>
        ///   Preview specific page and return the scale found.
        /// </summary>
        /// <param name="_pageNumber">page number</param>
        /// <param name="_printer">print document or null for the default printer</param>
        /// <param name="_printManager">print manager or null for the default one</param>
        /// <param name="_scale">print scale; 0 for the default</param>
        /// <returns>name of the printer used for the preview</returns>
        public string Preview( int _pageNumber, PrintDocument _printer,
                               DRAROVEL_PrintManagerAbstract _printManager,
                               ref double _scale
                             )
        {
            return Preview( _pageNumber, _printer, _printManager, null, ref _scale ) ;
        }

        /// <summary>
        ///   Preview specific page on a custom page and return the scale found.
        /// </summary>
        /// <param name="_pageNumber">page number</param>
        /// <param name="_printer">print document or null for the default printer</param>
        /// <param name="_printManager">print manager or null for the default one</param>
        /// <param name="_customPage">custom page format; empty for the printer's page</param>
        /// <param name="_scale">print scale; 0 for the default</param>
        /// <returns>name of the printer used for the preview</returns>
        public string Preview( int _pageNumber, PrintDocument _printer,
                               DRAROVEL_PrintManagerAbstract _printManager,
                               String _customPage, ref double _scale
                             )
        {
            PrintDocument           doc ;
            DRAROVEL_PrinterPreview prn ;
            PrintController         controller ;
            String                  name ;

            doc = _printer ;
            if ( doc == null )
                doc = new PrintDocument() ;

            if ( String.IsNullOrEmpty( _customPage ) )
                prn = new DRAROVEL_PrinterPreview( doc ) ;
            else
                prn = new DRAROVEL_CustomPrinterPreview( doc, _customPage ) ;

            name = "" ;
            if ( IsPrinter )
                name = doc.PrinterSettings.PrinterName ;

            // a preview never goes to the printer itself
            controller = doc.PrintController ;
            doc.PrintController = new PreviewPrintController() ;
            try {
                prn.PPI = previewPpi( prn ) ;
                doPreview( _pageNumber, _printManager, prn, ref _scale ) ;
            }
            finally {
                doc.PrintController = controller ;
                prn.Dispose() ;
                if ( _printer == null )
                    doc.Dispose() ;
            }

            return name ;
        }

        /// <summary>
        ///   Preview specific page printed into a template printer.
        /// </summary>
        /// <param name="_pageNumber">page number</param>
        /// <param name="_printManager">print manager holding the template</param>
        /// <param name="_printer">template printer</param>
        public void Preview( int _pageNumber,
                             DRAROVEL_PrintManagerAbstract _printManager,
                             DRAROVEL_PrinterTemplate _printer
                           )
        {
            double scale = 0 ;
            doPreview( _pageNumber, _printManager, _printer, ref scale ) ;
        }

        /// <summary>
        ///   Print the previewed viewer immediately.
        /// </summary>
        /// <param name="_printer">print document or null for the default printer</param>
        public void Print( PrintDocument _printer )
        {
            DRAROVEL_PrintManagerAbstract pm ;

            pm = oPrintManager ;
            if ( pm == null )
                pm = defaultPrintManager() ;

            if ( _printer == null ) {
                pm.Print( oGIS_Viewer ) ;
                return ;
            }

            using ( var gp = new DRAROVEL_Printer( _printer ) ) {
                pm.Print( oGIS_Viewer, gp ) ;
            }
        }

        /// <summary>
        ///   Print the previewed viewer immediately on the default printer.
        /// </summary>
        public void Print()
        {
            Print( null ) ;
        }

        /// <summary>
        ///   Event fired by the viewer.
        /// </summary>
        /// <param name="_sender">sender object</param>
        /// <param name="_event">event type</param>
        /// <param name="_context">event context</param>
        public void SubscribedEvent( Object _sender, int _event, Object _context )
        {
            switch ( _event ) {
                case 0 :            // DRAROVEL_ViewerEventType.Close
                    // the viewer is going away: only the reference is dropped
                    oGIS_Viewer = null ;
                    break ;
            }
        }

        #endregion Public methods

        #region Protected / internal

        /// <summary>
        ///   Print the page into the preview printer and keep its image.
        /// </summary>
        protected internal virtual void doPreview( int _pageNumber,
                                                   DRAROVEL_PrintManagerAbstract _printManager,
                                                   DRAROVEL_PrinterPreview _printer,
                                                   ref double _scale
                                                 )
        {
            DRAROVEL_PrintManagerAbstract pm ;

            pm = _printManager ;
            if ( pm == null )
                pm = defaultPrintManager() ;

            if ( _printManager == null && oGIS_Viewer is DRAROVEL_ViewerWnd ) ( (DRAROVEL_ViewerWnd)oGIS_Viewer ).applyPrintSettings( (DRAROVEL_PrintManager)pm ) ;
            oPrintManager = _printManager ;
            oPageNumber   = Math.Max( 1, _pageNumber ) ;

            _printer.PageNumber = oPageNumber ;
            pm.Print( oGIS_Viewer, _printer, ref _scale ) ;

            // the print manager marks the last page of a virtual printer with 9999
            oIsLastPage = _printer.PageNumber == 9999 ;

            LorlaRel.RTL.__Global.FreeObject( ref oPage ) ;
            if ( _printer.Bitmap != null )
                oPage = new Bitmap( _printer.Bitmap ) ;
            oPageSize  = _printer.PageSize ;
            oPrintArea = _printer.PrintArea ;

            Invalidate() ;
        }

        internal DRAROVEL_PrintManagerAbstract defaultPrintManager()
        {
            if ( oDefaultPrintManager == null )
                oDefaultPrintManager = new DRAROVEL_PrintManager() ;
            return oDefaultPrintManager ;
        }

        /// <summary>
        ///   Resolution at which the whole page fits into the control.
        /// </summary>
        internal int previewPpi( DRAROVEL_PrinterPreview _printer )
        {
            Size sz ;

            sz = _printer.PageSize ;
            if ( ( sz.Width <= 0 ) || ( sz.Height <= 0 ) )
                return _printer.PPI ;

            return Math.Max( 1, (int) Math.Floor( _printer.PPI * pageFactorAny( sz ) ) ) ;
        }

        // like pageFactor, but may also enlarge
        internal double pageFactorAny( Size _size )
        {
            return Math.Min( ( ClientSize.Width  - 2 * PAGE_MARGIN ) / (double) _size.Width,
                             ( ClientSize.Height - 2 * PAGE_MARGIN ) / (double) _size.Height
                           ) ;
        }

        /// <summary>
        ///   Factor by which the sheet is shrunk to fit into the control (1 if it fits).
        /// </summary>
        internal double pageFactor( Size _size )
        {
            return Math.Max( 0, Math.Min( 1, pageFactorAny( _size ) ) ) ;
        }

        /// <inheritdoc/>
        protected override void OnPaint( PaintEventArgs _e )
        {
            Size      sz ;
            double    f  ;
            Rectangle rct ;

            base.OnPaint( _e ) ;

            sz = oPageSize ;
            if ( ( sz.Width <= 0 ) || ( sz.Height <= 0 ) ) {
                if ( oPage == null )
                    return ;
                sz = oPage.Size ;
            }

            // the sheet is centered; a sheet bigger than the control is shrunk to fit
            f   = pageFactor( sz ) ;
            rct = new Rectangle( 0, 0, (int)( sz.Width * f ), (int)( sz.Height * f ) ) ;
            rct.Offset( ( ClientSize.Width - rct.Width ) / 2, ( ClientSize.Height - rct.Height ) / 2 ) ;
            if ( rct.IsEmpty )
                return ;

            using ( var shadow = new SolidBrush( SystemColors.ControlDark ) )
                _e.Graphics.FillRectangle( shadow, rct.Left + 3, rct.Top + 3, rct.Width, rct.Height ) ;
            _e.Graphics.FillRectangle( Brushes.White, rct ) ;
            _e.Graphics.DrawRectangle( Pens.Black, rct ) ;

            if ( oPage != null )
                _e.Graphics.DrawImage( oPage,
                                       new Rectangle( rct.Left + (int)( oPrintArea.Left * f ),
                                                      rct.Top  + (int)( oPrintArea.Top  * f ),
                                                      (int)( oPage.Width  * f ),
                                                      (int)( oPage.Height * f )
                                                    )
                                     ) ;
        }

        /// <inheritdoc/>
        protected override void OnResize( EventArgs _e )
        {
            base.OnResize( _e ) ;
            Invalidate() ;
        }

        #endregion Protected / internal
    }

    /// <summary>
    ///   Print preview of the print template designer: pages are printed into template
    ///   printers.
    /// </summary>
    [ToolboxItem( false )]
    public class DRAROVEL_ControlPrintPreviewTemplateDesigner : DRAROVEL_ControlPrintPreview
    {
        /// <summary>
        ///   Print the last previewed page again into a new template printer.
        /// </summary>
        /// <param name="_printer">template printer</param>
        public void Recreate( DRAROVEL_PrinterTemplate _printer )
        {
            double scale = 0 ;

            if ( oPrintManager == null )
                return ;

            doPreview( oPageNumber, oPrintManager, _printer, ref scale ) ;
        }
    }
}
