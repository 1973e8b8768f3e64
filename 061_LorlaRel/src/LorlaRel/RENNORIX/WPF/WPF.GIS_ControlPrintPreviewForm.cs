//*****************************************************************************
//! \file WPF.GIS_ControlPrintPreviewForm.cs
//! \brief WPF PrintPreview form control.
//*****************************************************************************

using System;
using System.IO;
using LorlaRel.RENNORIX;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    /// A Print preview form.
    /// </summary>
    public partial class DRAROVEL_ControlPrintPreviewForm : System.Windows.Window
    {
        #region Fields

        /// <summary>
        /// The 1-based page shown in the preview. Preview resets it to 1, and the page buttons keep
        /// it between 1 and 9999.
        /// </summary>
        internal int firstPageIndex;
        /// <summary>
        /// The PrintDocument that every preview, print and setup call uses. It is either the
        /// caller's object or one this form creates.
        /// </summary>
        internal System.Drawing.Printing.PrintDocument UsePassedPrinterObject;
        /// <summary>
        /// An optional print manager that is passed on to each Preview call. When it is null,
        /// printing falls back to a temporary DRAROVEL_PrintManager.
        /// </summary>
        internal DRAROVEL_PrintManagerAbstract printManager;
        internal string customPage;
        /// <summary>
        /// Carries the scale in and out of the modal preview. Each Preview call updates it by ref,
        /// and Preview copies the final value back to the caller.
        /// </summary>
        internal double customScale;
        /// <summary>
        /// True only when the constructor created the PrintDocument itself, rather than using the
        /// one passed in.
        /// </summary>
        internal bool destroyPrinterObject;
        /// <summary>
        /// Holds every Help subscriber. A null value means no handler, and then the help button
        /// stays hidden.
        /// </summary>
        internal DRAROVEL_HelpEvent self_Help;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="_printer">Printer device</param>
        public DRAROVEL_ControlPrintPreviewForm(System.Drawing.Printing.PrintDocument _printer)
            : base()
        {
            // InitializeForm has to run first because it creates the buttons, dialogs and preview
            // control that the rest of this constructor configures.
            InitializeForm();
            // Each toolbar button follows the same pattern: an image from resources with fuchsia
            // keyed out as transparent, a localized tooltip, and a click handler that forwards to
            // a do* method.
            btnPrint.Content = Btn2Bitmap(
                LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_PRINTPREVIEW_PRINT,
                System.Windows.Media.Colors.Fuchsia);

            ToolTip helpPrint = new ToolTip();
            helpPrint.Content = __Global._rsrc(__Global.GIS_RS_PREVIEW_PRINT);
            btnPrint.ToolTip = helpPrint;
            btnPrint.Click += new RoutedEventHandler(btnPrint_Click);

            btnPrinterSetup.Content = Btn2Bitmap(
                LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_PRINTPREVIEW_PRINTSETUP,
                System.Windows.Media.Colors.Fuchsia);

            // A new ToolTip is created for each button, and only the local variable is reused, so
            // each button keeps its own tooltip.
            helpPrint = new ToolTip();
            helpPrint.Content = __Global._rsrc(__Global.GIS_RS_PREVIEW_PRINTERSETUP);
            btnPrinterSetup.ToolTip = helpPrint;
            btnPrinterSetup.Click += new RoutedEventHandler(btnPrinterSetup_Click);

            btnPrevPage.Content = Btn2Bitmap(
                LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_PRINTPREVIEW_PREVPAGE,
                System.Windows.Media.Colors.Fuchsia);

            helpPrint = new ToolTip();
            helpPrint.Content = __Global._rsrc(__Global.GIS_RS_PREVIEW_PREVPAGE);
            btnPrevPage.ToolTip = helpPrint;
            btnPrevPage.Click += new RoutedEventHandler(btnPrevPage_Click);

            btnNextPage.Content = Btn2Bitmap(
                LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_PRINTPREVIEW_NEXTPAGE,
                System.Windows.Media.Colors.Fuchsia);
            
            helpPrint = new ToolTip();
            helpPrint.Content = __Global._rsrc(__Global.GIS_RS_PREVIEW_NEXTPAGE);
            btnNextPage.ToolTip = helpPrint;
            btnNextPage.Click += new RoutedEventHandler(btnNextPage_Click);

            btnHelp.Content = Btn2Bitmap(
                LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_PRINTPREVIEW_HELP,
                System.Windows.Media.Colors.Fuchsia);

            helpPrint = new ToolTip();
            helpPrint.Content = __Global._rsrc(__Global.GIS_RS_PREVIEW_HELP);
            btnHelp.ToolTip = helpPrint;
            btnHelp.Click += new RoutedEventHandler(btnHelp_Click);

            // Escape and F1 are handled at the window level, so they work whichever control has
            // focus.
            KeyDown += new KeyEventHandler(formKeyDown);
            // Rendering waits for Loaded, because Preview only stores the settings before
            // ShowDialog.
            this.Loaded += new RoutedEventHandler(onLoad);

            // Replaces the placeholder title set in InitializeForm with the localized one.
            Title = __Global._rsrc(__Global.GIS_RS_PREVIEW_DLG);

            // With no printer passed in, a fresh PrintDocument is created, which uses the system
            // default printer settings.
            if (_printer != null)
            {
                UsePassedPrinterObject = _printer;
                destroyPrinterObject = false;
            }
            else
            {
                UsePassedPrinterObject = new System.Drawing.Printing.PrintDocument();
                destroyPrinterObject = true;
            }

            dlgPrint.UseEXDialog = true;

            // Makes the page setup dialog use metric units when __Global reports a metric system.
            if (__Global.GisIsMetricSystem())
                dlgPageSetup.EnableMetric = true;

            printManager = null;
            customScale = 0.0;
        }

        #region Properties

        /// <summary>
        /// GIS Viewer.
        /// </summary>
        public IGIS_Viewer GIS_Viewer
        {
            get
            { 
                return getGIS_Viewer();
            }
            set
            {
                setGIS_Viewer(value);
            }
        }
        #endregion Properties

        /// <summary>
        /// Show modal dialog with a document preview.
        /// </summary>
        /// <param name="_printManager">Print Manager object</param>
        /// <param name="_customPage">for details see DRAROVEL_Viewer.PrintMultipageStart method</param>
        /// <param name="_scale">for details see DRAROVEL_Viewer.PrintMultipageStart method</param>
        public void Preview(
            DRAROVEL_PrintManagerAbstract _printManager,
            String _customPage,
            ref Double _scale)
        {
            // Without a viewer there is nothing to render, so the dialog is not shown and _scale
            // is left unchanged.
            if (this.GIS_Viewer == null) return;
            printManager = _printManager;
            customPage = _customPage;
            customScale = _scale;
            // Every preview session starts on the first page, whichever page the last session
            // showed.
            firstPageIndex = 1;            
            
            // Blocks until the window closes. During that time, onLoad and the buttons render
            // pages and update customScale.
            this.ShowDialog();
            // Returns the scale from the last render, for example the value set when the user
            // printed or changed pages.
            _scale = customScale;
        }

        #region Public event

        /// <summary>
        /// F1 key pressed.
        /// </summary>
        public event DRAROVEL_HelpEvent Help
        {
            // Custom accessors keep all subscribers in the self_Help field, which doEnableButtons
            // reads to decide whether the help button is shown.
            add {
                self_Help = Delegate.Combine(self_Help, value) as DRAROVEL_HelpEvent;
            }
            remove {
                self_Help = Delegate.Remove(self_Help, value) as DRAROVEL_HelpEvent;
            }
        }

        #endregion Public event

        /// <summary>
        /// Converts a GDI+ bitmap into a WPF Image for button content. It works on a copy so the
        /// resource bitmap is never disposed. The copy is converted through a BMP stream to Bgra32,
        /// disposed, and then the key color is made transparent.
        /// </summary>
        internal Image Btn2Bitmap(System.Drawing.Bitmap _dbitmap, Color cTransparent)
        {
            ImageData _data = default(ImageData);

            var dbmp = new System.Drawing.Bitmap(_dbitmap);

            try
            {
                // ImagetoBitmapSource loads the image with CacheOption OnLoad, so its pixels are
                // fully read before the source bitmap is disposed in the finally block.
                _data.bsrc = ImagetoBitmapSource(ref _data, dbmp);
            }
            finally
            {
                dbmp.Dispose();
            }


            var hbitmap = new Image();
            try
            {
                hbitmap.Margin = new Thickness(1);
                // MakeTransparent reads the pixels from _data.bsrc, which is why the converted
                // source is stored in _data first.
                hbitmap.Source = MakeTransparent(ref _data, _data.bsrc, cTransparent);
            }
            finally
            {
                // Clears the struct's reference once the Image holds its own WriteableBitmap.
                _data.bsrc = null;
            }
            return hbitmap;
        }

        #region Event handling

        void btnPrint_Click(object sender, EventArgs e)
        {
            doBtnPrintClick();
        }

        void btnPrinterSetup_Click(object sender, EventArgs e)
        {
            doBtnPrinterSetupClick();
        }

        void btnPrevPage_Click(object sender, EventArgs e)
        {
            doBtnPrevPageClick();
        }

        void btnNextPage_Click(object sender, EventArgs e)
        {
            doBtnNextPageClick();
        }

        void btnHelp_Click(object sender, EventArgs e)
        {
            doBtnHelpClick(sender);
        }

        void formKeyDown(object sender, KeyEventArgs e)
        {
            // Setting DialogResult on a window shown with ShowDialog closes it, and ShowDialog
            // then returns false.
            if (e.Key == Key.Escape)
                DialogResult = false;
            else
            if (e.Key == Key.F1)
                doBtnHelpClick(sender);

            // Runs after every key press, so the button states are refreshed even for keys that
            // are not handled here.
            doEnableButtons();
        }

        /// <summary>
        /// First render of the session. The status bar shows the string that Preview returns.
        /// </summary>
        void onLoad(object sender, EventArgs e)
        {
            // A non-empty customPage selects the Preview overload that takes it. The same choice
            // is repeated in every handler that re-renders.
            if (!String.IsNullOrEmpty(customPage))
                lblStatusBar.Content =
                    GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, customPage, ref customScale);
            else
                lblStatusBar.Content =
                    GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, ref customScale);

            doEnableButtons();
        }

        #endregion event handling

        #region Do functions

        internal void doBtnPrintClick()
        {
            // The print dialog edits the shared PrintDocument, so its chosen settings persist for
            // later previews and prints.
            dlgPrint.Document = UsePassedPrinterObject;
            dlgPrint.AllowPrintToFile = false;
            if (dlgPrint.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // DRAROVEL_Printer wraps the document chosen in the dialog for the duration of
                // this print. The using block disposes it afterwards.
                using( var gp = new DRAROVEL_Printer( dlgPrint.Document ) ) {
                    if ( printManager != null)
                    {
                        printManager.Print(GIS_ControlPrintPreview.GIS_Viewer, gp);
                    }
                    else
                    {
                        // The fallback manager exists only for this print and is disposed right
                        // after it.
                        using( var pm = new RENNORIX.WinForms.DRAROVEL_PrintManager() ) {
                            pm.Print(GIS_ControlPrintPreview.GIS_Viewer, gp);
                        }
                    }
                }
                // After printing, the current page is rendered again with the document's current
                // settings.
                if (!String.IsNullOrEmpty(customPage))
                    lblStatusBar.Content =
                        GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, customPage, ref customScale);
                else
                    lblStatusBar.Content =
                        GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, ref customScale);
            }

            doEnableButtons();
        }

        internal void doBtnPrinterSetupClick()
        {
            dlgPrint.Document = UsePassedPrinterObject;
            // Setup is a two-step sequence: the printer is chosen first, then the page layout. The
            // preview is re-rendered only when both dialogs return OK.
            if (dlgPrint.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                dlgPageSetup.Document = UsePassedPrinterObject;
                // Margins can be edited only when the document draws with its origin at the
                // margins.
                dlgPageSetup.AllowMargins = UsePassedPrinterObject.OriginAtMargins;
                if (dlgPageSetup.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    if (!String.IsNullOrEmpty(customPage))
                        lblStatusBar.Content =
                            GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, customPage, ref customScale);
                    else
                        lblStatusBar.Content =
                            GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, ref customScale);
            }

            doEnableButtons();
        }

        internal void doBtnPrevPageClick()
        {
            // Clamped at the first page. For example, on page 1 the index stays 1 and that page is
            // rendered again.
            firstPageIndex = Math.Max(1, firstPageIndex - 1);
            if (!String.IsNullOrEmpty(customPage))
                lblStatusBar.Content =
                    GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, customPage, ref customScale);
            else
                lblStatusBar.Content =
                    GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, ref customScale);

            doEnableButtons();
        }

        internal void doBtnNextPageClick()
        {
            // Only the upper bound of 9999 limits this. Whether a next page exists is shown by
            // IsLastPage, which disables the button.
            firstPageIndex = Math.Min(9999, firstPageIndex + 1);
            if (!String.IsNullOrEmpty(customPage))
                lblStatusBar.Content =
                    GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, customPage, ref customScale);
            else
                lblStatusBar.Content =
                    GIS_ControlPrintPreview.Preview(firstPageIndex, UsePassedPrinterObject, printManager, ref customScale);

            doEnableButtons();
        }

        internal void doBtnHelpClick(object sender)
        {
            // Raised with the form's Name as the help context. With no subscribers, pressing F1
            // only refreshes the buttons.
            if( self_Help != null )
                self_Help(sender, new DRAROVEL_HelpEventArgs( this.Name ) );
            doEnableButtons();
        }

        /// <summary>
        /// Rebuilds the toolbar state from firstPageIndex, the installed printers, the document's
        /// settings, the preview's last-page flag and the help subscribers. It runs after every
        /// action.
        /// </summary>
        internal void doEnableButtons()
        {            
            const bool _true = true;

            lblPageNumber.Content = firstPageIndex.ToString();
            // Printing needs at least one installed printer and valid settings on the shared
            // document. Printer setup needs only the first condition.
            btnPrint.IsEnabled = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0 &&
                                    UsePassedPrinterObject.PrinterSettings.IsValid == _true;
            btnPrinterSetup.IsEnabled = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
            btnPrevPage.IsEnabled = firstPageIndex > 1;

            // Reflects the most recent Preview call, so this must run after the page has been
            // rendered.
            btnNextPage.IsEnabled = !GIS_ControlPrintPreview.IsLastPage;
            // The page controls are visible only when paging is possible. On page 1 of a one-page
            // document, both buttons are disabled and all three controls are hidden.
            lblPageNumber.IsEnabled = btnPrevPage.IsEnabled || btnNextPage.IsEnabled;

            if (lblPageNumber.IsEnabled)
            {
                btnPrevPage.Visibility = Visibility.Visible;
                btnNextPage.Visibility = Visibility.Visible;
                lblPageNumber.Visibility = Visibility.Visible;
            }
            else
            {
                btnPrevPage.Visibility = Visibility.Hidden;
                btnNextPage.Visibility = Visibility.Hidden;
                lblPageNumber.Visibility = Visibility.Hidden;
            }

            if (self_Help != null)
                btnHelp.Visibility = Visibility.Visible;
            else
                btnHelp.Visibility = Visibility.Hidden;
        }

        #endregion Do functions

        #region Get/Set functions

        /// <summary>
        /// The viewer is stored on the embedded preview control, not on the form.
        /// </summary>
        internal IGIS_Viewer getGIS_Viewer()
        {
            return GIS_ControlPrintPreview.GIS_Viewer;
        }

        internal void setGIS_Viewer(IGIS_Viewer _value)
        {
            // Assigning the same reference again is skipped.
            if (GIS_ControlPrintPreview.GIS_Viewer == _value)
                return;

            GIS_ControlPrintPreview.GIS_Viewer = _value;
        }

        /// <summary>
        /// Replaces all current Help subscribers with _value, rather than adding to them, and
        /// updates the help button at once.
        /// </summary>
        internal void setHelp(DRAROVEL_HelpEvent _value)
        {
            self_Help = _value;

            if( self_Help != null )
                btnHelp.Visibility = Visibility.Visible;
            else
                btnHelp.Visibility = Visibility.Hidden;
        }

        #endregion Get/Set methods

        #region ImageProcessing

        /// <summary>
        /// A single-field struct passed by ref between the image helpers to carry the converted
        /// BitmapSource.
        /// </summary>
        internal struct ImageData
        {
            public System.Windows.Media.Imaging.BitmapSource bsrc;
        };

        /// <summary>
        /// Saves the GDI+ bitmap as BMP into memory and loads it as a WPF BitmapImage. If the
        /// decoded format is not Bgra32, it is converted to Bgra32, so later code can assume four
        /// bytes per pixel.
        /// </summary>
        internal static System.Windows.Media.Imaging.BitmapSource ImagetoBitmapSource(ref ImageData _data, System.Drawing.Bitmap _source)
        {
            var ms = new MemoryStream();

            ((System.Drawing.Bitmap)_source).Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            
            // The stream has to be rewound after Save, or the decoder would start reading at its
            // end.
            ms.Position = 0;
            System.Windows.Media.Imaging.BitmapSource retval = new System.Windows.Media.Imaging.BitmapImage();

            (retval as System.Windows.Media.Imaging.BitmapImage).BeginInit();
            (retval as System.Windows.Media.Imaging.BitmapImage).CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
            (retval as System.Windows.Media.Imaging.BitmapImage).StreamSource = ms;
            (retval as System.Windows.Media.Imaging.BitmapImage).EndInit();

            if ((retval as System.Windows.Media.Imaging.BitmapImage).Format != System.Windows.Media.PixelFormats.Bgra32)
            {
                retval = new System.Windows.Media.Imaging.FormatConvertedBitmap(retval, System.Windows.Media.PixelFormats.Bgra32, null, 0);
            }

            return retval;
        }

        /// <summary>
        /// Replaces every pixel that exactly matches cTransparent, including its alpha, with
        /// all-zero bytes, which is fully transparent. Colors.Fuchsia (A 255, R 255, G 0, B 255)
        /// therefore becomes clear.
        /// </summary>
        internal static System.Windows.Media.Imaging.WriteableBitmap MakeTransparent(ref ImageData _data, System.Windows.Media.Imaging.BitmapSource _source, Color cTransparent)
        {
            byte pixelBlank = cTransparent.A;
            byte pixelRed = cTransparent.R;
            byte pixelGreen = cTransparent.G;
            byte pixelBlue = cTransparent.B;

            
            System.Windows.Media.Imaging.WriteableBitmap wb = new System.Windows.Media.Imaging.WriteableBitmap(_data.bsrc);

            int imgWidth = wb.PixelWidth;
            // Despite its name, this holds the row length in bytes. For Bgra32, 32 bits times a
            // 16-pixel width plus 7, divided by 8, gives 64.
            int bytesPerPixel = (wb.Format.BitsPerPixel * imgWidth + 7) / 8;
            
            int arraySize = wb.PixelHeight * bytesPerPixel;
            
            byte[] pixelsList = new byte[arraySize];
            try
            {
                // Copies the whole image into the array, one row after another, each row this many
                // bytes long.
                wb.CopyPixels(pixelsList, bytesPerPixel, 0); 

                for (int row = 0; row < wb.PixelHeight; row++)  
                {
                    for (int col = 0; col < wb.PixelWidth; col++)   
                    {
                        // Pixels are read at col*4 in B, G, R, A order, which matches the Bgra32
                        // layout that ImagetoBitmapSource produces.
                        byte b = pixelsList[row * bytesPerPixel + col * 4];
                        byte g = pixelsList[row * bytesPerPixel + col * 4 + 1];
                        byte r = pixelsList[row * bytesPerPixel + col * 4 + 2];
                        byte a = pixelsList[row * bytesPerPixel + col * 4 + 3];

                        if ((a == pixelBlank) && (r == pixelRed) && (g == pixelGreen) && (b == pixelBlue))   
                        {
                            pixelsList[row * bytesPerPixel + col * 4] = 0;  
                            pixelsList[row * bytesPerPixel + col * 4 + 1] = 0;
                            pixelsList[row * bytesPerPixel + col * 4 + 2] = 0;
                            pixelsList[row * bytesPerPixel + col * 4 + 3] = 0;
                        }
                    }
                }

                // Writes the changed pixel array back over the full image in one call.
                wb.WritePixels(new System.Windows.Int32Rect(0, 0, wb.PixelWidth, wb.PixelHeight), pixelsList, bytesPerPixel, 0, 0);
            }
            finally
            {
                Array.Resize(ref pixelsList, 0);
            }
            return wb;
        }

        #endregion ImageProcessing
    }
}
