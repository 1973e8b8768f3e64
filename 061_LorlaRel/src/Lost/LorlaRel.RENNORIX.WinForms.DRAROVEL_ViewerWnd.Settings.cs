using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Members of the window based map control that its callers (forms and their designers) name
    /// and the control lacks: event names without the Event suffix handed on to the events, the
    /// device, paint and scroll settings, and the print settings that Print hands to its print
    /// manager; the export to an image file; the cast to the kernel viewer it shows.
    /// </summary>
    public partial class DRAROVEL_ViewerWnd
    {
        private DRAROVEL_Device FDevice = DRAROVEL_Device.Window;
        private bool FFullPaint = true;
        private Bitmap FSelectionPattern;
        private Point FViewportOffset;
        private ScrollBars FScrollBars = ScrollBars.None;
        private bool FPrinterModeForceBitmap;
        private int FPrinterTileSize = 2700;
        private string FPrintTitle;
        private string FPrintSubtitle;
        private string FPrintFooter;
        private Font FPrintTitleFont;
        private Font FPrintSubtitleFont;
        private Font FPrintFooterFont;
        private Color FPrintTitleFontColor = SystemColors.WindowText;
        private Color FPrintSubtitleFontColor = SystemColors.WindowText;
        private Color FPrintFooterFontColor = SystemColors.WindowText;

        /// <summary>
        /// The kernel viewer this window shows, for callers that cast the window to DRAROVEL_Viewer.
        /// </summary>
        /// <param name="_wnd">
        /// viewer window
        /// </param>
        public static implicit operator LorlaRel.RENNORIX.DRAROVEL_Viewer( DRAROVEL_ViewerWnd _wnd )
        {
            return _wnd == null ? null : _wnd.fGIS_IView;
        }

        /// <summary>
        /// Invoked when mode or editor mode changed; same as ModeChangeEvent.
        /// </summary>
        public event EventHandler ModeChange {
            add    { ModeChangeEvent += value; }
            remove { ModeChangeEvent -= value; }
        }

        /// <summary>
        /// Invoked when zoom changed; same as ZoomChangeEvent.
        /// </summary>
        public event EventHandler ZoomChange {
            add    { ZoomChangeEvent += value; }
            remove { ZoomChangeEvent -= value; }
        }

        /// <summary>
        /// Invoked when a paint exception occurs; same as PaintExceptionEvent.
        /// </summary>
        public event DRAROVEL_PaintExceptionEvent PaintException {
            add    { PaintExceptionEvent += value; }
            remove { PaintExceptionEvent -= value; }
        }

        /// <summary>
        /// Occurs when a key is pressed down while the control has focus; same as KeyDownEvent.
        /// </summary>
        public event KeyEventHandler KeyDownEx {
            add    { KeyDownEvent += value; }
            remove { KeyDownEvent -= value; }
        }

        /// <summary>
        /// Occurs when a key is released while the control has focus; same as KeyUpEvent.
        /// </summary>
        public event KeyEventHandler KeyUpEx {
            add    { KeyUpEvent += value; }
            remove { KeyUpEvent -= value; }
        }

        /// <summary>
        /// Device the viewer is set to draw on. The viewer draws through its renderer; the
        /// setting is kept for its callers.
        /// </summary>
        public DRAROVEL_Device Device {
            get { return FDevice; }
            set { FDevice = value; }
        }

        /// <summary>
        /// If True, the whole map is repainted on each update.
        /// </summary>
        [DefaultValue(true)]
        public bool FullPaint {
            get { return FFullPaint; }
            set { FFullPaint = value; }
        }

        /// <summary>
        /// Pattern for selected shapes; null for a solid selection.
        /// </summary>
        public Bitmap SelectionPattern {
            get { return FSelectionPattern; }
            set { FSelectionPattern = value; }
        }

        /// <summary>
        /// Offset of the viewport in the window, in pixels.
        /// </summary>
        public Point ViewportOffset {
            get { return FViewportOffset; }
            set { FViewportOffset = value; }
        }

        /// <summary>
        /// Scroll bars of the viewer window.
        /// </summary>
        public ScrollBars ScrollBars {
            get { return FScrollBars; }
            set { FScrollBars = value; }
        }

        /// <summary>
        /// If True, printing renders the map as a bitmap.
        /// </summary>
        public bool PrinterModeForceBitmap {
            get { return FPrinterModeForceBitmap; }
            set { FPrinterModeForceBitmap = value; }
        }

        /// <summary>
        /// Tile size (in points) of printing.
        /// </summary>
        public int PrinterTileSize {
            get { return FPrinterTileSize; }
            set { FPrinterTileSize = value; }
        }

        /// <summary>Print title.</summary>
        public string PrintTitle {
            get { return FPrintTitle; }
            set { FPrintTitle = value; }
        }

        /// <summary>Font for print title.</summary>
        public Font PrintTitleFont {
            get { return FPrintTitleFont; }
            set { FPrintTitleFont = value; }
        }

        /// <summary>Font color for print title.</summary>
        public Color PrintTitleFontColor {
            get { return FPrintTitleFontColor; }
            set { FPrintTitleFontColor = value; }
        }

        /// <summary>Print subtitle.</summary>
        public string PrintSubtitle {
            get { return FPrintSubtitle; }
            set { FPrintSubtitle = value; }
        }

        /// <summary>Font for print subtitle.</summary>
        public Font PrintSubtitleFont {
            get { return FPrintSubtitleFont; }
            set { FPrintSubtitleFont = value; }
        }

        /// <summary>Font color for print subtitle.</summary>
        public Color PrintSubtitleFontColor {
            get { return FPrintSubtitleFontColor; }
            set { FPrintSubtitleFontColor = value; }
        }

        /// <summary>Print footer.</summary>
        public string PrintFooter {
            get { return FPrintFooter; }
            set { FPrintFooter = value; }
        }

        /// <summary>Font for print footer.</summary>
        public Font PrintFooterFont {
            get { return FPrintFooterFont; }
            set { FPrintFooterFont = value; }
        }

        /// <summary>Font color for print footer.</summary>
        public Color PrintFooterFontColor {
            get { return FPrintFooterFontColor; }
            set { FPrintFooterFontColor = value; }
        }

        /// <summary>
        /// Exports the map within an extent to an image file; the file's extension gives the
        /// pixel layer that is written. The image is as wide as the window, its height follows
        /// the extent's aspect.
        /// </summary>
        /// <param name="_path">
        /// image file
        /// </param>
        /// <param name="_extent">
        /// extent to export
        /// </param>
        public void ExportToImage( string _path, DRAROVEL_Extent _extent )
        {
            DRAROVEL_LayerPixel lp = DRAROVEL_Utils.GisCreateLayer( "", _path ) as DRAROVEL_LayerPixel;
            if ( lp == null )
                throw new EGIS_Exception( "ExportToImage: no image layer writes this file", _path, 0 );
            DRAROVEL_PixelExportManager exporter = null;
            DRAROVEL_ViewerBmp drawer = null;
            try {
                DRAROVEL_LayerPixelSubFormat subFormat = new DRAROVEL_LayerPixelSubFormat(
                    DRAROVEL_PixelFormat.RGB, false, DRAROVEL_PixelSubFormat.None,
                    DRAROVEL_CompressionType.None, 100 );
                lp.Build( _path, false, CS, _extent, Math.Max( 1, ClientSize.Width ), 0, subFormat );
                exporter = new DRAROVEL_PixelExportManager( lp );
                drawer = new DRAROVEL_ViewerBmp();
                exporter.ExportFrom( this, drawer as IGIS_ViewerBmp, _extent, 96 );
                lp.SaveAll();
            } finally {
                object obj = drawer;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                obj = exporter;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                obj = lp;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        /// Hands the viewer's print settings to the print manager that prints it.
        /// </summary>
        /// <param name="_manager">
        /// print manager
        /// </param>
        internal void applyPrintSettings( DRAROVEL_PrintManager _manager )
        {
            _manager.FModeForceBitmap = FPrinterModeForceBitmap;
            _manager.TileSize = FPrinterTileSize;
            _manager.Title    = FPrintTitle    ?? "";
            _manager.Subtitle = FPrintSubtitle ?? "";
            _manager.Footer   = FPrintFooter   ?? "";
            applyPrintFont( _manager.TitleFont,    FPrintTitleFont,    FPrintTitleFontColor    );
            applyPrintFont( _manager.SubtitleFont, FPrintSubtitleFont, FPrintSubtitleFontColor );
            applyPrintFont( _manager.FooterFont,   FPrintFooterFont,   FPrintFooterFontColor   );
            _manager.FPrintPageEvent = printPageHandler();
        }

        private static void applyPrintFont( DRAROVEL_Font _target, Font _font, Color _color )
        {
            if ( _target == null ) return;
            if ( _font != null ) _target.LoadFromFont( _font );
            _target.Color = DRAROVEL_Color.FromARGB( _color.A, _color.R, _color.G, _color.B );
        }
    }
}
