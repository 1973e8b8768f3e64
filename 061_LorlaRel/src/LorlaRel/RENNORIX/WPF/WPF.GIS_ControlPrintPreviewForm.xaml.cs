/*
 * Builds the print preview window's layout in code. A Grid stacks the preview control with two
 * 25-unit canvases, a button bar at the top and a status bar at the bottom. The buttons in the bar
 * are placed left to right by chaining margins. The constructor in the other part of this class
 * calls InitializeForm before anything else, because all of these fields are created here.
 */
using System;
using LorlaRel.RENNORIX;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    /// Layout of the print preview form.
    /// </summary>

    partial class DRAROVEL_ControlPrintPreviewForm : System.Windows.Window
    {
        #region Controls

        /// <summary>
        /// Set by InitializeForm. Every other member of this class relies on these fields being
        /// non-null.
        /// </summary>
        internal Panel gridMain;
        internal Panel pnlButtons;
        internal global::Internal.GIS_Button btnPrint;
        internal global::Internal.GIS_Button btnPrinterSetup;
        internal global::Internal.GIS_Button btnPrevPage;
        internal Label lblPageNumber;
        internal global::Internal.GIS_Button btnNextPage;
        internal global::Internal.GIS_Button btnHelp;
        internal Panel pnlStatusBar;
        internal Label lblStatusBar;
        /// <summary>
        /// WinForms print dialogs used from this WPF window. The print and setup handlers point
        /// them at the shared PrintDocument before showing them.
        /// </summary>
        internal System.Windows.Forms.PrintDialog dlgPrint;
        internal System.Windows.Forms.PageSetupDialog dlgPageSetup;
        /// <summary>
        /// The embedded preview control that renders pages. It also owns the viewer that is read
        /// through GIS_Viewer.
        /// </summary>
        internal DRAROVEL_ControlPrintPreview GIS_ControlPrintPreview;

        #endregion Controls

        #region InitializeComponent

        internal void InitializeForm()
        {
            gridMain = new Grid();
            // A Canvas ignores alignment for its children, so the buttons are placed only by their
            // left and top margins.
            pnlButtons = new Canvas();
            btnPrint = new global::Internal.GIS_Button();
            btnPrinterSetup = new global::Internal.GIS_Button();
            btnPrevPage = new global::Internal.GIS_Button();
            lblPageNumber = new Label();
            btnNextPage = new global::Internal.GIS_Button();
            btnHelp = new global::Internal.GIS_Button();
            pnlStatusBar = new Canvas();
            lblStatusBar = new Label();
            dlgPrint = new System.Windows.Forms.PrintDialog();
            dlgPageSetup = new System.Windows.Forms.PageSetupDialog();

            // __Global._rsbidi decides whether the whole window, including the button row, is laid
            // out right to left.
            if (__Global._rsbidi())
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            else
                this.FlowDirection = System.Windows.FlowDirection.LeftToRight;


            pnlButtons.Children.Add(this.btnPrint);
            pnlButtons.Children.Add(this.btnPrinterSetup);
            pnlButtons.Children.Add(this.btnPrevPage);
            pnlButtons.Children.Add(this.lblPageNumber);
            pnlButtons.Children.Add(this.btnNextPage);
            pnlButtons.Children.Add(this.btnHelp);

            pnlButtons.Background = new SolidColorBrush(System.Windows.SystemColors.ControlColor);
            pnlButtons.VerticalAlignment = VerticalAlignment.Top;
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Height = 25;

            
            btnPrint.Margin = new System.Windows.Thickness(2, 2, 0, 0);
            btnPrint.Name = "btnPrint";
            btnPrint.Width = 21;
            btnPrint.Height = 21;
            btnPrint.BorderThickness = new System.Windows.Thickness(0);
 
            // Each control starts 2 units after the previous one ends. With btnPrint at 2 and a
            // width of 21, the lefts are 25, 48, 71, 94 and 117.
            btnPrinterSetup.Margin = new System.Windows.Thickness(btnPrint.Margin.Left + btnPrint.Width + 2, 2, 0, 0);
            btnPrinterSetup.Name = "btnPrinterSetup";
            btnPrinterSetup.Width = 21;
            btnPrinterSetup.Height = 21;
            btnPrinterSetup.BorderThickness = new System.Windows.Thickness(0);
            
            btnPrevPage.Margin = new System.Windows.Thickness(btnPrinterSetup.Margin.Left + btnPrinterSetup.Width + 2, 2, 0, 0);
            btnPrevPage.Name = "btnPrevPage";
            btnPrevPage.Width = 21;
            btnPrevPage.Height = 21;
            btnPrevPage.BorderThickness = new System.Windows.Thickness(0);
            
            // The label sits at top 0 with height 23, while the buttons sit at top 2 with height
            // 21, so both end at 23 within the 25-high bar.
            lblPageNumber.Margin = new System.Windows.Thickness(btnPrevPage.Margin.Left + btnPrevPage.Width + 2, 0, 0, 0);
            lblPageNumber.Name = "lblPageNumber";
            // A placeholder. doEnableButtons overwrites the page number after each render.
            lblPageNumber.Content = "1";
            lblPageNumber.Width = 21;
            lblPageNumber.Height = 23;
            
            btnNextPage.Margin = new System.Windows.Thickness(lblPageNumber.Margin.Left + lblPageNumber.Width + 2, 2, 0, 0);
            btnNextPage.Name = "btnNextPage";
            btnNextPage.Width = 21;
            btnNextPage.Height = 21;
            btnNextPage.BorderThickness = new System.Windows.Thickness(0);
            
            btnHelp.Margin = new System.Windows.Thickness(btnNextPage.Margin.Left + btnNextPage.Width + 2, 2, 0, 0);
            btnHelp.Name = "btnHelp";
            btnHelp.Width = 21;
            btnHelp.Height = 21;
            btnHelp.BorderThickness = new System.Windows.Thickness(0);

            pnlStatusBar.Children.Add(this.lblStatusBar);

            pnlStatusBar.Background = new SolidColorBrush(System.Windows.SystemColors.ControlColor);
            pnlStatusBar.VerticalAlignment = VerticalAlignment.Bottom;
            pnlStatusBar.Name = "pnlStatusBar";
            pnlStatusBar.Height = 25;

            lblStatusBar.Margin = new System.Windows.Thickness(2, 0, 0, 0);
            lblStatusBar.Name = "lblStatusBar";
            lblStatusBar.Content = "text";
    

            GIS_ControlPrintPreview = new DRAROVEL_ControlPrintPreview();
            // The preview shares the Grid cell with both bars. Its top and bottom margins equal
            // the bar heights, so no page content is drawn under them.
            GIS_ControlPrintPreview.Margin = new System.Windows.Thickness(0, pnlButtons.Height, 0, pnlStatusBar.Height);
            // NaN means Auto for WPF sizes, so the preview stretches to fill the cell instead of
            // keeping its default 100 by 100.
            GIS_ControlPrintPreview.Width = Double.NaN; // Auto;
            GIS_ControlPrintPreview.Height = Double.NaN; // Auto;
            
            // Children added later are drawn on top, so both bars are layered above the preview.
            gridMain.Children.Add(this.GIS_ControlPrintPreview);
            gridMain.Children.Add(this.pnlStatusBar);
            gridMain.Children.Add(this.pnlButtons);                      

            Width = 613;
            Height = 446;
            // Sets the Grid as the window's only content. A Window accepts a single child.
            this.AddChild(this.gridMain);

            Left = 230;
            Top = 200;
            Name = "DRAROVEL_ControlPrintPreviewForm";
            ShowInTaskbar = false;
            // A placeholder title. The constructor replaces it with the localized one.
            Title = "GIS_ControlPrintPreviewForm";
        }

        #endregion InitializeForm

    }
}
