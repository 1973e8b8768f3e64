//*****************************************************************************
//! \file WPF.GIS_ControlPrintPreview.cs
//! \brief WPF Print Preview directly in form or hosted.
//*****************************************************************************

using System;
using LorlaRel.RENNORIX;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;


namespace LorlaRel.RENNORIX.WPF
{
    /// <summary>
    /// Control for managing print preview.
    /// </summary>
    [Description("Control for managing print preview.")]
    public partial class DRAROVEL_ControlPrintPreview : UserControl
    {
        internal global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview api;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// 
        public DRAROVEL_ControlPrintPreview() 
            : base()
        {
            // Sets a process-wide flag read elsewhere in the library; the last control constructed
            // decides it.
            LorlaRel.RENNORIX.__Global.DesignMode = System.ComponentModel.DesignerProperties.GetIsInDesignMode(this);

            // The fixed 100x100 size and gray background give a visible placeholder; hosts
            // override the size, as the form does with NaN.
            Background = new SolidColorBrush(Colors.Gray);
            Width = 100;
            Height = 100;
             
            InitializeComponent();

            // Create Native WinForm component
            api = new RENNORIX.WinForms.DRAROVEL_ControlPrintPreview();
            api.BorderStyle = System.Windows.Forms.BorderStyle.None;
            api.HostedBy = this;

            // In the designer the WinForms control is created but not hosted, so design surfaces
            // never show the live preview.
            if (!LorlaRel.RENNORIX.__Global.DesignMode)
                Host.Child = api;
        }

        #region Properties

        /// <summary>
        /// Is last page.
        /// </summary>
        [Browsable(false)]
        public bool IsLastPage
        {
            get { return getIsLastPage(); }
        }

        /// <summary>
        /// Is printer.
        /// </summary>
        [Browsable(false)]
        public bool IsPrinter
        {
            get { return getIsPrinter(); }
        }
        
        /// <summary>
        /// Access to RENNORIX API.
        /// </summary>
        [Browsable(false)]
        public global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreview API
        {
            get { return api; }
        }

        /// <summary>
        /// GIS Viewer.
        /// </summary>
        public IGIS_Viewer GIS_Viewer
        {
            get { return getGIS_Viewer(); }
            set { setGIS_Viewer(value); }
        }


        #endregion Properties

        #region Get/Set functions

        internal bool getIsLastPage()
        {
            return api.IsLastPage;
        }

        internal bool getIsPrinter()
        {
            return api.IsPrinter;
        }

        internal IGIS_Viewer getGIS_Viewer()
        {
            return api.GIS_Viewer;
        }

        internal void setGIS_Viewer(IGIS_Viewer _value)
        {
            api.GIS_Viewer = _value;
        }

        #endregion Get/Set functions

        /// <summary>
        /// Preview specific page.
        /// </summary>
        /// <param name="_pageNumber">Page number</param>
        /// <param name="_printer">Print driver name or default</param>
        /// <param name="_printManager">Print manager object</param>
        /// <returns></returns>
        virtual public string Preview(int _pageNumber, System.Drawing.Printing.PrintDocument _printer, DRAROVEL_PrintManagerAbstract _printManager)
        {
            // Scale 0 asks for the default; any scale the API finds is dropped, unlike the ref
            // overloads.
            double scale = 0; // default scale
            return api.Preview(_pageNumber, _printer, _printManager, ref scale); ;
        }

        /// <summary>
        /// Preview specific page and return found scale factor.
        /// </summary>
        /// <param name="_pageNumber">Page number</param>
        /// <param name="_printer">Print driver name or default</param>
        /// <param name="_printManager">Print manager object</param>
        /// <param name="_scale">print scale</param>
        /// <returns></returns>
        virtual public string Preview(int _pageNumber, System.Drawing.Printing.PrintDocument _printer, DRAROVEL_PrintManagerAbstract _printManager, ref Double _scale)
        {
            return api.Preview(_pageNumber, _printer, _printManager, ref _scale);
        }

        /// <summary>
        /// Preview specific page and return found scale factor.
        /// </summary>
        /// <param name="_pageNumber">Page number</param>
        /// <param name="_printer">Print driver name or default</param>
        /// <param name="_printManager">Print manager object</param>
        /// <param name="_customPage">for details see DRAROVEL_Viewer.PrintMultipageStart method</param>
        /// <param name="_scale">print scale</param>
        /// <returns></returns>
        virtual public string Preview(int _pageNumber, System.Drawing.Printing.PrintDocument _printer, DRAROVEL_PrintManagerAbstract _printManager, String _customPage, ref Double _scale)
        {
            return api.Preview(_pageNumber, _printer, _printManager, _customPage, ref _scale);
        }

        /// <summary>
        /// Print view immediately.
        /// </summary>
        /// <param name="_printer">Printer device</param>
        public void Print(System.Drawing.Printing.PrintDocument _printer)
        {
            api.Print(_printer);
        }

        /// <summary>
        /// Print view immediately.
        /// </summary>
        public void Print()
        {
            // Null asks the native control to print on its default printer.
            api.Print(null);
        }
    }
}
