namespace C1.Win.CybeLor {
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing.Printing;

	using C1.TalreNex;
    using C1.Util;
    using C1.Win.CybeLor.ListBase;
    using C1PrintProgress = C1.Win.GaldaTia.C1PrintProgress;
    using PrintOptionsForm = C1.Win.GaldaTia.PrintOptionsForm;
    using GaldaTiaPrintOptionsFormDropDownEditor = C1.Win.GaldaTia.GaldaTiaPrintOptionsFormDropDownEditor;
    using C1.Win.CybeLor.Localization;

    /// <summary>
    /// Controls the look of printed output.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), Localizable(true)]
    public class PrintInfo {
		#region members (public)
		/// <summary>
		/// Flags that control the actions that are performed when calling the <see cref="PrintInfo.ShowOptionsDialog"/> methods. 
		/// </summary>
		[Flags]
		public enum ActionFlags {
			// NOTE: do not change order of items or values as this may affect the existing customers.
			/// <summary>
			/// The Action is canceled.
			/// </summary>
			None = 0x00000000,
			/// <summary>
			/// Send the document to the printer.
			/// </summary>
			Print = 0x00000001,
			/// <summary>
			/// Display the document on the screen as it would be displayed on a printed page.
			/// </summary>
			Preview = 0x00000002,
			/// <summary>
			/// Create an output file.
			/// </summary>
			Export = 0x00000004,
			/// <summary>
			/// All actions are performed.
			/// </summary>
			MaskAll = -1,
		}

		/// <summary>
		/// Flags that control how the columns are arranged on the page.
		/// </summary>
		public enum FillEmptyEnum {
			// NOTE: do not change order of items or values as this may affect the existing customers.
			/// <summary>
			/// Extend each page horizontally right border to be filled.
			/// Extend the widest page's last column to be filled as well.
			/// </summary>
			ExtendAll = 0,
			/// <summary>
			/// Do nothing to empty space on the right.
			/// </summary>
			None = 1,
			/// <summary>
			/// Extend the last column of all pages to fill empty space in rectangles.
			/// </summary>
			ExtendLast = 2,
		}

		/// <summary>
		/// Flags that control the how the grid lines are printed.
		/// </summary>
		public enum GridLinesEnum {
			// NOTE: do not change order of items or values as this may affect the existing customers.
			/// <summary>
			/// Draw grid lines always.
			/// </summary>
			Always = 0,
			/// <summary>
			/// Don't draw grid lines.
			/// </summary>
			None = 1,
		}

		/// <summary>
		/// Flags that control the how the grid is broken into horizontal page parts when it is too wide.
		/// </summary>
		public enum PageBreaksEnum {
			// NOTE: do not change order of items or values as this may affect the existing customers.
			/// <summary>
			/// Do not break grid horizontally. Fit grid into page bounds.
			/// </summary>
			FitIntoArea = 0,
			/// <summary>
			/// Do not break grid horizontally. Clip grid on right and left sides of printable area.
			/// </summary>
			ClipInArea = 1,
			/// <summary>
			/// Break grid at arbitrary places.
			/// </summary>
			OnSplit = 2,
			/// <summary>
			/// Break grid on column boarder.
			/// </summary>
			OnColumn = 3,
		}

		/// <summary>
		/// Flags that control the how the row's height is determined.
		/// </summary>
		public enum RowHeightEnum {
			// NOTE: do not change order of items or values as this may affect the existing customers.
			/// <summary>
			/// Stretch rows to fill the vertical printable area.
			/// </summary>
			StretchToFit = 0,
			/// <summary>
			/// Print rows with their heights as in the list.
			/// </summary>
			LikeGrid = 1,
			/// <summary>
			/// Rows are stretched every page.
			/// </summary>
			StretchToMax = 2,
		}

		/// <summary>
		/// Flags that control the how grid's cell text is wrapped when printed.
		/// </summary>
		public enum WrapTextEnum {
			// NOTE: do not change order of items or values as this may affect the existing customers.
			/// <summary>
			/// Cell text is always wrapped.
			/// </summary>
			Wrap = 0,
			/// <summary>
			/// Cell text is not wrapped.
			/// </summary>
			NoWrap = 1,
			/// <summary>
			/// Cell text wrapping is determined by column's setting.
			/// </summary>
			LikeColumn = 2,
		}

		internal class ExportOptions{
			bool _pagePerSheet;

			public ExportOptions(bool pps) {
				PagePerSheet = pps;
			}
			public bool PagePerSheet {
				get { return _pagePerSheet; }
				set { _pagePerSheet = value; }
			}
		}

		/// <summary>
		/// Called by the options form with an exporter object, so that a document can be attached
		/// before exporting.
		/// </summary>
		internal delegate void SetExportDocumentHandler(object printcompleted);

		/// <summary>
		/// Indicates whether the grid rows can split between pages.
		/// </summary>
		[DefaultValue(false), C1Description("PrintInfo.RowCanSplit", "Indicates whether the grid rows can split between pages.")]
		public bool RowCanSplit {
            get { return _rowCanSplit; }
            set { _rowCanSplit = value; }
		}

		/// <summary>
		/// Indicates whether the grid's color scheme is used when printing the grid.
		/// </summary>
        [DefaultValue(true), Localizable(true), C1Description("PrintInfo.UseGridColors", "Indicates whether the grid's color scheme is used when printing the grid.")]
		public bool UseGridColors {
			get { return _useColors; }
			set { _useColors = value; }
		}

		/// <summary>
		/// Sets or retrieves whether the page header is owner-drawn.
		/// </summary>
		[DefaultValue(false), Localizable(true), C1Description("PrintInfo.OwnerDrawPageHeader", "Sets or retrieves whether the page header is owner-drawn.")]
		public bool OwnerDrawPageHeader {
			get { return _ownerPaintHeader; }
			set { _ownerPaintHeader = value; }
		}

		/// <summary>
		/// Sets or retrieves whether the page footer is owner-drawn.
		/// </summary>
		[DefaultValue(false), Localizable(true), C1Description("PrintInfo.OwnerDrawPageFooter", "Sets or retrieves whether the page footer is owner-drawn.")]
		public bool OwnerDrawPageFooter {
			get { return _ownerPaintFooter; }
			set { _ownerPaintFooter = value; }
		}

		/// <summary>
		/// Style for printing page header.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content), C1Description("PrintInfo.PageHeaderStyle", "Style for printing page header.")]
		public Style PageHeaderStyle {
            get { return pageHeaderStyle; }
            set { pageHeaderStyle = value; }
		}
		 
		/// <summary>
		/// Sets or retrieves a string to be printed at the top of each page.
		/// </summary>
		[DefaultValue(""), Localizable(true), C1Description("PrintInfo.PageHeader", "Sets or retrieves a string to be printed at the top of each page.")]
		public string PageHeader {
            get { return _pageHeader; }
            set { _pageHeader = value; }
		}

		/// <summary>
		/// Height of page header in hundreds of an inch.
		/// </summary>
		[DefaultValue(30), Localizable(true), C1Description("PrintInfo.PageHeaderHeight", "Height of page header in hundreds of an inch.")]
		public int PageHeaderHeight {
            get { return _pageHeaderHeight; }
            set { _pageHeaderHeight = value; }
		}

		/// <summary>
		/// Style for printing page footer.
		/// </summary>
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content), C1Description("PrintInfo.PageFooterStyle", "Style for printing page footer.")]
		public Style PageFooterStyle {
            get { return pageFooterStyle; }
            set { pageFooterStyle = value; }
		}

		/// <summary>
		/// Height of page footer in hundredths of an inch.
		/// </summary>
		[DefaultValue(30), Localizable(true), C1Description("PrintInfo.PageFooterHeight", "Height of page footer in hundredths of an inch.")]
		public int PageFooterHeight {
            get { return _pageFooterHeight; }
            set { _pageFooterHeight = value; }
		}

		/// <summary>
		/// Sets or retrieves a string to be printed at the bottom of each page.
		/// </summary>
		[DefaultValue(""), Localizable(true), C1Description("PrintInfo.PageFooter", "Sets or retrieves a string to be printed at the bottom of each page.")]
		public string PageFooter {
            get { return _pageFooter; }
            set { _pageFooter = value; }
		}

		/// <summary>
		/// Determines whether column footers should appear on each page.
		/// </summary>
		[DefaultValue(false), Localizable(true), C1Description("PrintInfo.RepeatColumnFooters", "Determines whether column footers should appear on each page.")]
		public bool RepeatColumnFooters {
            get { return _printColFooter; }
            set { _printColFooter = value; }
		}

		/// <summary>
		/// Determines whether the grid caption should appear on each page.
		/// </summary>
		[DefaultValue(false), Localizable(true), C1Description("PrintInfo.RepeatGridHeader", "Determines whether the grid caption should appear on each page.")]
		public bool RepeatGridHeader {
            get { return _printGridCaption; }
            set { _printGridCaption = value; }
		}

		/// <summary>
		/// Determines whether split captions should appear on each page.
		/// </summary>
		[DefaultValue(false), Localizable(true), C1Description("PrintInfo.RepeatSplitHeaders", "Determines whether split captions should appear on each page.")]
		public bool RepeatSplitHeaders {
            get { return _printSplitCaption; }
            set { _printSplitCaption = value; }
		}

		/// <summary>
		/// Controls the printing of horizontal splits when previewing and printing.
		/// </summary>
		[DefaultValue(false), Localizable(true), C1Description("PrintInfo.PrintHorizontalSplits", "Controls the printing of horizontal splits when previewing and printing.")]
		public bool PrintHorizontalSplits {
			get { return _printHorzSplits; }
			set { _printHorzSplits = value; }
		}

		/// <summary>
		/// Determines whether column headers should appear on each page.
		/// </summary>
		[DefaultValue(true), Localizable(true), C1Description("PrintInfo.RepeatColumnHeaders", "Determines whether column headers should appear on each page.")]
		public bool RepeatColumnHeaders {
            get { return _printCaptionHeader; }
            set { _printCaptionHeader = value; }
		}

		/// <summary>
		/// Indicates how empty space left on a printed page is handled.
		/// <seealso cref="C1.Win.CybeLor.PrintInfo.FillEmptyEnum"/>
		/// <seealso cref="C1.Win.CybeLor.PrintInfo.PageBreak"/>
		/// </summary>
		[DefaultValue(PrintInfo.FillEmptyEnum.ExtendAll), C1Description("PrintInfo.FillAreaWidth", "Indicates how empty space left on a printed page is handled.")]
		public FillEmptyEnum FillAreaWidth {
            get { return _expand; }
            set { _expand = value; }
		}

		/// <summary>
		/// Indicates how grid is broken into horizontal pages when it is too wide.
		/// <seealso cref="C1.Win.CybeLor.PrintInfo.PageBreaksEnum"/>
		/// <seealso cref="C1.Win.CybeLor.PrintInfo.FillAreaWidth"/>
		/// </summary>
		[DefaultValue(PrintInfo.PageBreaksEnum.FitIntoArea), C1Description("PrintInfo.PageBreak", "Indicates how grid is broken into horizontal pages when it is too wide.")]
		public PageBreaksEnum PageBreak {
            get { return _pageBreak; }
            set { _pageBreak = value; }
		}

		/// <summary>
		/// Specifies how word wrap in grid cells is determined when the grid is printed.
		/// <seealso cref="C1.Win.CybeLor.PrintInfo.WrapTextEnum"/>
		/// </summary>
		[DefaultValue(PrintInfo.WrapTextEnum.Wrap), C1Description("PrintInfo.WrapText", "Specifies how word wrap in grid cells is determined when the grid is printed.")]
		public WrapTextEnum WrapText {
            get { return _wrapText; }
            set { _wrapText = value; }
		}

		/// <summary>
		/// Indicates whether to print the grid if it has no data rows.
		/// </summary>
		[DefaultValue(false), C1Description("PrintInfo.PrintEmptyGrid", "Indicates whether to print the grid if it has no data rows.")]
		public bool PrintEmptyGrid {
            get { return _printEmptyGrid; }
            set { _printEmptyGrid = value; }
		}

		/// <summary>
		/// Maximum row height in hundredths of an inch.
		/// </summary>
		[DefaultValue(30), Localizable(true), C1Description("PrintInfo.MaxRowHeight", "Maximum row height in hundredths of an inch.")]
		public int MaxRowHeight {
            get { return _rowMaxHeight; }
            set { _rowMaxHeight = value; }
		}

		/// <summary>
		/// Specifies how row height of the printed grid is determined.
		/// <seealso cref="C1.Win.CybeLor.PrintInfo.RowHeightEnum"/>
		/// </summary>
		[DefaultValue(PrintInfo.RowHeightEnum.StretchToFit), C1Description("PrintInfo.VarRowHeight", "Specifies how row height of the printed grid is determined.")]
		public RowHeightEnum VarRowHeight {
            get { return _rowHeight; }
            set { _rowHeight = value; }
		}

		/// <summary>
		/// Specifies how grid lines are rendered.
		/// <seealso cref="C1.Win.CybeLor.PrintInfo.GridLinesEnum"/>
		/// </summary>
		[DefaultValue(PrintInfo.GridLinesEnum.Always), C1Description("PrintInfo.GridLines", "Specifies how grid lines are rendered.")]
		public GridLinesEnum GridLines {
            get { return _gridLines; }
            set { _gridLines = value; }
		}

		/// <summary>
		/// Specifies whether the options dialog is displayed when the grid is printed or exported.
		/// </summary>
		[DefaultValue(false), Localizable(true), C1Description("PrintInfo.ShowOptionsDialog", "Specifies whether the options dialog is displayed when the grid is printed or exported.")]
		public bool ShowOptionsDialog {
            get { return _showOptionsDialog; }
            set { _showOptionsDialog = value; }
		}

		/// <summary>
		/// Specifies whether the progress dialog is displayed when the grid is printed or exported.
		/// </summary>
		[DefaultValue(true), Localizable(true), C1Description("PrintInfo.ShowProgressForm", "Specifies whether the progress dialog is displayed when the grid is printed or exported.")]
		public bool ShowProgressForm {
			get { return _printProgressForm; }
			set { _printProgressForm = value; }
		}

		/// <summary>
		/// Determines whether the grid in Form DataView is printed one record per page.
		/// </summary>
		[DefaultValue(true), Localizable(true), C1Description("PrintInfo.OneFormPerPage", "Determines whether the grid in Form DataView is printed one record per page.")]
		public bool OneFormPerPage {
			get { return _printOneFormPerPage; }
			set { _printOneFormPerPage = value; }
		}

		/// <summary>
		/// Controls the visibility of selected cells for previewing and printing the grid.
		/// </summary>
		[DefaultValue(true), Localizable(true), C1Description("PrintInfo.ShowSelection", "Controls the visibility of selected cells for previewing and printing the grid.")]
		public bool ShowSelection {
			get { return _printWithSelection; }
			set { _printWithSelection = value; }
		}

		/// <summary>
		/// Page settings for printing.
		/// </summary>
		[C1Description("PrintInfo.PageSettings", "Page settings for printing."), System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Drawing.Printing.PageSettings PageSettings {
			get { return _pageSettings; }
			set { _pageSettings = value; }
		}
        public bool ShouldSerializePageSettings() { return _pageSettings != null; }

		/// <summary>
		/// Specifies the caption of the print progress dialog.
		/// </summary>
		[DefaultValue(""), Localizable(true), C1Description("PrintInfo.ProgressCaption", "Specifies the caption of the print progress dialog.")]
		public string ProgressCaption {
			get { return this._printingCaption; }
			set { this._printingCaption = value; }
		}


		/// <summary>
		/// Specifies the class name of the form used as the print options dialog.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Editor(typeof(GaldaTiaPrintOptionsFormDropDownEditor), typeof(System.Drawing.Design.UITypeEditor)), C1Description("PrintInfo.PrintOptionsFormClassName", "Specifies the class name of the form used as the print options dialog.")]
		public string PrintOptionsFormClassName {
			get {
                // An empty value or the default class name both read as the default
                // PrintOptionsForm, so only a real custom class is stored in the designer file.
                if (!ShouldSerializePrintOptionsFormClassName())
                    return typeof(PrintOptionsForm).FullName;
                return this._printOptionsFormClassName;
            }
			set { this._printOptionsFormClassName = value; }
		}

        protected bool ShouldSerializePrintOptionsFormClassName()
        {
            return _printOptionsFormClassName != null && _printOptionsFormClassName.Length > 0 && _printOptionsFormClassName != typeof(PrintOptionsForm).FullName;
        }

        protected void ResetPrintOptionsFormClassName()
        {
            _printOptionsFormClassName = string.Empty;
        }

		/// <summary>
		/// Specifies the class name of the form used as the preview form.
		/// </summary>
		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Editor(typeof(GaldaTiaPreviewFormDropDownEditor), typeof(System.Drawing.Design.UITypeEditor)), C1Description("PrintInfo.PreviewFormClassName", "Specifies the class name of the form used as the preview form.")]
		public string PreviewFormClassName {
			get {
                // An empty value reads as the preview form type that PrintForm reports, and that
                // default is never serialized.
                if (!ShouldSerializePreviewFormClassName())
                    return PrintForm.GetFormType().FullName;
                return this._previewFormName; }
			set { this._previewFormName = value; }
		}

        protected bool ShouldSerializePreviewFormClassName()
        {
            return _previewFormName != null && _previewFormName.Length > 0 && _previewFormName != PrintForm.GetFormType().FullName;
        }

        protected void ResetPreviewFormClassName()
        {
            _previewFormName = string.Empty;
        }


		/// <summary>
		/// Exports the document specified to the output file.
		/// </summary>
		/// <param name="outputFileName"></param>
		internal void Export(string outputFileName) {
			// simply export, the user will choose format
			Export(null, outputFileName);
		}
		/// <summary>
		/// Exports the grid to the specified html file.
		/// </summary>
		/// <param name="outputFileName">Output html file path.</param>
		internal void ExportHtml(string outputFileName) {
			Export("htm", outputFileName);
		}

		/// <summary>
		/// Exports the grid to the specified pdf file.
		/// </summary>
		/// <param name="outputFileName">Output PDF file path.</param>
		internal void ExportPdf(string outputFileName) {
			Export("pdf", outputFileName);
		}

		/// <summary>
		/// Exports the grid to the specified rtf file.
		/// </summary>
		/// <param name="outputFileName">Output RTF file path.</param>
		internal void ExportRtf(string outputFileName) {
			Export("rtf", outputFileName);
		}

		/// <summary>
		/// Exports the grid to the specified xls file.
		/// </summary>
		/// <param name="outputFileName">Output XLS file path.</param>
		internal void ExportXls(string outputFileName) {
			// Spreadsheet export passes MaxXlsColumns and MaxXlsRows as the page-count and
			// pages-per-sheet limits, in that order; all other formats pass no limit.
			Export("xls", outputFileName, MaxXlsColumns, MaxXlsRows);
		}

		internal void ExportXlsPagePerSheet(string outputFileName, bool pagePerSheet) {
			ExportCore("xls", outputFileName, new ExportOptions(pagePerSheet), MaxXlsColumns, MaxXlsRows);
		}
		/// <summary>
		/// Displays the opening/saving document message.
		/// </summary>
		/// <param name="printingText">Message to be displayed.</param>
		internal void SetProgressText(string printingText){
			// Application.DoEvents lets the progress form repaint while building runs on the UI
			// thread; an empty text hides the form but does not close it.
			if(this._printingForm!=null){
				this._printingForm.TxtPrinting = printingText;
				Application.DoEvents();
				if(printingText == "")
					this._printingForm.Hide();
			}
		}

		/// <summary>
		/// Cleans up preview doc printing message after print or save is done.
		/// </summary>
		internal void CloseProgressForm(){
			if(this._printingForm != null){
				this._printingForm.Close();
				this._printingForm.Dispose();
				this._printingForm = null;
			}
		}
		/// <summary>
		/// Shows exporter options dialog.
		/// </summary>
		internal void ExportWithOptionsDialog(){
			object exporter = null;
			string filename = String.Empty;
			ActionFlags flag = ShowOptionsDialogInternal(ref exporter, ActionFlags.Export, ref filename);
			if(flag==ActionFlags.None || exporter==null)
				return;
			RunExport(exporter, filename, Int32.MaxValue, Int32.MaxValue);
		}

		/// <summary>
		/// Exports the document in the format given by the extension of the file name.
		/// </summary>
		/// <param name="outputFileName">Output file path.</param>
		internal void ExportByFileName(string outputFileName) {
			// The format comes from the file extension, lower-cased and without its dot, and
			// "html" is mapped to "htm". For example, "Report.HTML" becomes "htm". A name with no
			// extension exports nothing.
			string extension = Path.GetExtension(outputFileName);
			if (extension == null || extension.Length == 0)
				return;
			extension = extension.ToLower();
			if (extension[0] == '.')
				extension = extension.Remove(0, 1);
			if (extension == "html")
				extension = "htm";
			Export(extension, outputFileName, Int32.MaxValue, Int32.MaxValue);
		}

		/// <summary>
		/// Displays the save document dialog with option to save document as pdf, image, html or rtf.
		/// </summary>
		/// <param name="그리드">The form that owns the dialog.</param>
		/// <param name="exportFormats">Valid export format list.</param>
		/// <param name="sFileName">File name passed by reference, should be updated after merged result array selected.</param>
		/// <param name="eFormatType">Selected export format type.</param>
		internal static bool ShowExportSaveDialog(Form 그리드
											, List<object> exportFormats
											, ref string sFileName
											, ref object eFormatType){
			SaveFileDialog saveDlg = new SaveFileDialog();
			saveDlg.FileName = sFileName;
			saveDlg.Title = Strings.ExportToEtc;
			
			saveDlg.Filter = ExportEngine.GetExportFilterFor(exportFormats);

			// Formats are matched by reference, so FilterIndex is preselected only when
			// eFormatType is one of the objects in exportFormats; FilterIndex is 1-based, so index
			// j maps to j + 1.
			for(int j=0; j < exportFormats.Count; ++j){
				if( exportFormats[j] == eFormatType ){
					saveDlg.FilterIndex = j + 1;
					break;
				}
			}
			if (saveDlg.ShowDialog(그리드) != System.Windows.Forms.DialogResult.OK )
				return false;
			// The chosen format is taken from the filter the user picked, not from the extension
			// typed, so format and file name can disagree.
			eFormatType = exportFormats[saveDlg.FilterIndex-1];
			sFileName = saveDlg.FileName;
			return true;
		}
		/// <summary>
		/// Gets a list of available exporters.
		/// </summary>
		internal static List<object> GetExportProviders(string id){
			// Loading is tried every time the engine is unavailable; if it still cannot load, an
			// empty list is returned instead of null.
			if( !ExportEngine.IsAvailable )
				ExportEngine.Load();

			if( ExportEngine.IsAvailable ){
				if(id!=null && id.Length>0)
					return ExportEngine.GetExportProvidersByExtension(id);
				else
					return ExportEngine.GetExportProviders();
			}

			return new List<object>();
		}
		/// <summary>
		/// NewExporter is called through reflection, so the provider only has to expose a method
		/// with that name. The page-per-sheet properties are set only when they exist and only when
		/// PagePerSheet is true; a failure while setting them is swallowed and the exporter is
		/// returned as it is.
		/// </summary>
		internal static object CreateExporter(object exporterObject, ExportOptions mpo) {
			object exporter = exporterObject.GetType().GetMethod("NewExporter").Invoke(exporterObject, null);
			if(exporter != null && mpo !=null && mpo.PagePerSheet) {
				try {
					PropertyInfo pi = exporter.GetType().GetProperty("PagePerSheet");
					if (pi != null)
						pi.SetValue(exporter, mpo.PagePerSheet,null);
					pi = exporter.GetType().GetProperty("Paginated");
					if (pi != null)
						pi.SetValue(exporter, true,null);
					pi = exporter.GetType().GetProperty("ParseEmfPlus");
					if (pi != null)
						pi.SetValue(exporter, false, null);
					return exporter;
				}
				catch {
				}
			}

			return exporter;
		}

        /// <summary>
        /// Gets a new instance of the exporter.
		/// </summary>
        internal static object CreateExporter(object exporterObject) {
			return CreateExporter(exporterObject, null);
		}
		#endregion

		#region members (private)
		/// <summary>
		/// 65536 rows and 255 columns are the sheet limits passed to spreadsheet exports.
		/// </summary>
		private const int MaxXlsRows = 65536;
		private const int MaxXlsColumns = 255;
		private int _pageHeaderHeight=30;
		private string _pageHeader="";
		private string _pageFooter="";
		private int _pageFooterHeight=30;
		private bool _printColFooter;
		private bool _printGridCaption;
		private bool _printSplitCaption;
		private bool _ownerPaintHeader;
		private bool _ownerPaintFooter;
		internal Style pageHeaderStyle;
		internal Style pageFooterStyle;
		private bool _printCaptionHeader=true;
		private bool _useColors = true;
		private FillEmptyEnum _expand = FillEmptyEnum.ExtendAll;
		private PageBreaksEnum _pageBreak = PageBreaksEnum.FitIntoArea;
		private PageSettings _pageSettings;
		private WrapTextEnum _wrapText = WrapTextEnum.Wrap;
		private RowHeightEnum _rowHeight = RowHeightEnum.StretchToFit;
		private GridLinesEnum _gridLines = GridLinesEnum.Always;
		private int _rowMaxHeight = 30;
		private bool _printEmptyGrid;
		private bool _showOptionsDialog;
		private bool _printProgressForm = true;
		internal CybeLor grid;
		private C1PrintProgress _printingForm;
        private bool _printHorzSplits;
        private ExportEngine _triggerProxy;
		private bool _printOneFormPerPage = true;
		private bool _rowCanSplit;
		private bool _printWithSelection = true;
        private string _printingCaption = string.Empty;
        private string _previewFormName = string.Empty;
        private string _printOptionsFormClassName = string.Empty;
		#endregion

		#region constructors
		internal PrintInfo(CybeLor grid){
			this.grid = grid;
			this.InitStyles();
			
			// make sure to return a new object because changes are pending when dialog is Canceled
			_pageSettings = new PageSettings();

			_previewFormName = PrintForm.GetFormType().FullName;
		}
		/// <summary>
		/// Copies the options and shares the grid, progress form and proxy references. It is used
		/// only as a snapshot for CompareCandidate. Page settings and styles are not copied.
		/// </summary>
		private PrintInfo(PrintInfo orig){
			this._pageHeaderHeight = orig._pageHeaderHeight;
			this._pageHeader = orig._pageHeader;
			this._pageFooter = orig._pageFooter;
			this._pageFooterHeight = orig._pageFooterHeight;
			this._printColFooter = orig._printColFooter;
			this._printGridCaption = orig._printGridCaption;
			this._printSplitCaption = orig._printSplitCaption;
			this._printCaptionHeader = orig._printCaptionHeader;
			this._useColors = orig._useColors;
			this._ownerPaintHeader = orig._ownerPaintHeader;
			this._ownerPaintFooter = orig._ownerPaintFooter;
			this._expand = orig._expand;
			this._pageBreak = orig._pageBreak;
			this._wrapText = orig._wrapText;
			this._rowHeight = orig._rowHeight;
			this._gridLines = orig._gridLines;
			this._rowMaxHeight = orig._rowMaxHeight;
			this._printEmptyGrid = orig._printEmptyGrid ;
			this._showOptionsDialog = orig._showOptionsDialog ;
			this._printProgressForm = orig._printProgressForm;
			this._printingCaption = orig._printingCaption;

			grid = orig.grid;
			this._printingForm = orig._printingForm;
			this._printHorzSplits = orig._printHorzSplits;
			this._triggerProxy = orig._triggerProxy;
			this._printOneFormPerPage = orig._printOneFormPerPage;
			this._printWithSelection = orig._printWithSelection;
			this._previewFormName = orig._previewFormName;
			this._printOptionsFormClassName = orig._printOptionsFormClassName;
		}
		#endregion

		/// <summary>
		/// Initializes the PrintInfo object.
		/// </summary>
		internal void InitStyles(){
			// Header and footer styles start from the grid's even-row style and are attached to
			// the grid.
			this.pageHeaderStyle = new Style(grid.EvenRowStyle);
			this.pageFooterStyle = new Style(grid.EvenRowStyle);
		}

	    internal void ApplyStyles(CybeLor list){
            // Styles are reattached to the given list only when the header style has a name; the
            // footer style follows the header's check.
            if((pageHeaderStyle.styleName.Length > 0)){
                pageHeaderStyle.AttachToFrame(list);
                pageFooterStyle.AttachToFrame(list);
            }
        }

        #region private functions
        /// <summary>
        /// Returns true when any layout option differs from newObj; despite its name it reports a
        /// difference, not equality. Page settings, the dialog and progress flags, and the form
        /// class names are not compared, because they do not change the built document.
        /// </summary>
        private bool CompareCandidate(PrintInfo newObj){
			if( this._pageHeaderHeight != newObj._pageHeaderHeight
				|| this._pageHeader != newObj._pageHeader
				|| this._pageFooter != newObj._pageFooter
				|| this._pageFooterHeight != newObj._pageFooterHeight
				|| this._printColFooter != newObj._printColFooter
				|| this._printGridCaption != newObj._printGridCaption
				|| this._printSplitCaption != newObj._printSplitCaption
				|| this._printCaptionHeader != newObj._printCaptionHeader
				|| this._useColors != newObj._useColors
				|| this._ownerPaintHeader != newObj._ownerPaintHeader
				|| this._ownerPaintFooter != newObj._ownerPaintFooter
				|| this._expand != newObj._expand
				|| this._pageBreak != newObj._pageBreak
				|| this._wrapText != newObj._wrapText
				|| this._rowHeight != newObj._rowHeight
				|| this._gridLines != newObj._gridLines
				|| this._rowMaxHeight != newObj._rowMaxHeight
				|| this._printEmptyGrid != newObj._printEmptyGrid
				|| this._printHorzSplits != newObj._printHorzSplits
				|| this._printOneFormPerPage != newObj._printOneFormPerPage
				|| this._printWithSelection != newObj._printWithSelection)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Callback given to the options form as SetExportDocument: it builds the document with no
		/// page limits, attaches it to the given exporter, then closes the progress form that
		/// building opened.
		/// </summary>
		private void PrintingMessageRemoval(object printcompleted){
			if( this.CheckProxy()){
				this._triggerProxy.AssignDocument(printcompleted, this.FromStaticDialog(Int32.MaxValue, Int32.MaxValue));
				CloseProgressForm();
			}
		}
		private PrintInfo.ActionFlags ShowOptionsDialogInternal(ref object objectType, ActionFlags flags, ref string outputFileName){
			// get form
			Type FormType = C1.Win.GaldaTia.FindTypeByName.Find(this.PrintOptionsFormClassName);
			if (FormType == null)
				throw new ArgumentException(String.Format(C1.Win.CybeLor.Localization.Strings.CouldNotFindType, PrintOptionsFormClassName));
			if (typeof(PrintOptionsForm).IsAssignableFrom(FormType) == false)
				throw new ArgumentException(String.Format(C1.Win.CybeLor.Localization.Strings.PrintOptionsFormType, typeof(PrintOptionsForm).FullName));
			PrintOptionsForm form = Activator.CreateInstance(FormType) as PrintOptionsForm;
			if (form == null)
				throw new ArgumentException(String.Format(Strings.CouldNotCreatePrintOptionsForm, FormType.FullName));

			// set Expose form properties
			form.Exporter = objectType;
			form.SetExportDocument = new C1.Win.GaldaTia.PrintInfo.ExportDocumentHandler(this.PrintingMessageRemoval);
			form.OutputFileName = outputFileName;
			// The dialog starts with both Print and Preview selected; ActionMask, taken from the
			// caller's flags, limits which actions the user may actually choose.
			form.Action = C1.Win.GaldaTia.PrintInfo.ActionFlags.Print | C1.Win.GaldaTia.PrintInfo.ActionFlags.Preview;
			form.ActionMask = (C1.Win.GaldaTia.PrintInfo.ActionFlags)flags;
			form.RowHeight = (C1.Win.GaldaTia.PrintInfo.RowHeightEnum)VarRowHeight;
			form.PageBreaks = (C1.Win.GaldaTia.PrintInfo.PageBreaksEnum)PageBreak;
			form.FillEmpty = (C1.Win.GaldaTia.PrintInfo.FillEmptyEnum)FillAreaWidth;
			form.WrapText = (C1.Win.GaldaTia.PrintInfo.WrapTextEnum)WrapText;
			form.m_chkColFooter.Checked = _printColFooter;
			form.m_chkColHeader.Checked = _printCaptionHeader;
			form.m_chkUseGridColors.Checked = _useColors;
			form.m_chkGridHeader.Checked = _printGridCaption;
			form.m_chkSplitHeader.Checked = _printSplitCaption;
			form.m_chkPrintHorzSplits.Checked = _printHorzSplits;
			form.m_chkShowProgress.Checked=_printProgressForm;
			form.m_chkOneFormPerPage.Checked=_printOneFormPerPage;
			// The combo box indices are cast directly from the enum values, so the order of items
			// in the options form must match the enum order; this is one reason the enum values
			// must never be renumbered.
			form.m_cmbHorzPageBreak.SelectedIndex = (int)_pageBreak;
			form.m_cmbStretchToWidth.SelectedIndex = (int)_expand;
			form.m_cmbWrapText.SelectedIndex = (int) _wrapText;
			form.m_txtFooter.Text = _pageFooter;
			form.m_txtHeader.Text = _pageHeader;
			form.m_numFooterHeight.Value = this._pageFooterHeight;
			form.m_numHeaderHeight.Value = this._pageHeaderHeight;
			// The range is set before Value, because a NumericUpDown rejects values outside its
			// current range; a stored MaxRowHeight above 64000 or below 0 would throw here.
			form.m_numMaxRowHeight.Maximum = 64000;
			form.m_numMaxRowHeight.Minimum = 0;
			form.m_numMaxRowHeight.Value = this._rowMaxHeight;

			// This snapshot is taken before the dialog is shown and holds the old settings, so
			// CompareCandidate can tell afterwards whether the user changed anything.
			PrintInfo optionsHolder = new PrintInfo(this);
			DialogResult res = DialogResult.Cancel;
            try{
                res = form.ShowDialog();
            }
            catch
            {
                res = DialogResult.Abort;
            }
			// Cancel, Abort or any other result leaves every option unchanged and returns None, so
			// callers can simply compare the result with the action they asked for.
			if (res != DialogResult.OK){
				form.Dispose();
				return ActionFlags.None;
			}
			// take back parameters
			objectType = form.Exporter;
			outputFileName = form.OutputFileName;

			_printColFooter = form.m_chkColFooter.Checked;
			_printCaptionHeader = form.m_chkColHeader.Checked;
			_useColors = form.m_chkUseGridColors.Checked;
			_printProgressForm = form.m_chkShowProgress.Checked;
			_printGridCaption = form.m_chkGridHeader.Checked;
			_printSplitCaption = form.m_chkSplitHeader.Checked;
			_printHorzSplits = form.m_chkPrintHorzSplits.Checked;
			_printOneFormPerPage = form.m_chkOneFormPerPage.Checked;
			_pageFooter = form.m_txtFooter.Text;
			_pageHeader = form.m_txtHeader.Text;
			_pageFooterHeight = (int)form.m_numFooterHeight.Value;
			_pageHeaderHeight = (int)form.m_numHeaderHeight.Value;
			_rowMaxHeight = (int)form.m_numMaxRowHeight.Value;
			WrapText = (WrapTextEnum)form.WrapText;
			FillAreaWidth = (FillEmptyEnum)form.FillEmpty;
			PageBreak = (PageBreaksEnum)form.PageBreaks;
			VarRowHeight = (RowHeightEnum)form.RowHeight;
			
			ActionFlags retval = (ActionFlags)form.Action;
			form.Dispose();

			// apply output formatting changes
			if (objectType != null && CompareCandidate(optionsHolder) && CheckProxy() )
				_triggerProxy.AssignDocument(objectType, null);
			
			// done!
			return retval;
		}

		/// <summary>
		/// Loads the export engine on first use and creates one proxy for this instance; returns
		/// false when the engine could not be loaded, and then callers silently skip the action.
		/// </summary>
		private bool CheckProxy() {
			if( !ExportEngine.IsAvailable )
				ExportEngine.Load();
			if( this._triggerProxy == null)
				this._triggerProxy = new ExportEngine(this);
			if( this._triggerProxy != null && ExportEngine.IsAvailable )
				return true;
			return false;
		}

		private bool hPP {
			get {return (this.grid.DataSource != null && (this.grid.GetRowCount() > 0 || _printEmptyGrid == true));}
		}

		/// <summary>
		/// This is the shared export path. If the options dialog is off and no file name or no
		/// format is given, the save dialog asks for them; if it is on, the dialog may replace both
		/// the exporter and the file name, and only an Export result goes on.
		/// </summary>
		private void ExportCore(string format, string outputFileName, ExportOptions options, int maxPageCount = Int32.MaxValue, int pagesPerSheet = Int32.MaxValue) {
			if(!hPP)
				return;
			if(!CheckProxy())
				return;

			List<object> providers = ExportEngine.GetExportProvidersByExtension(format);
			// Exactly one provider must match the format; finding none, or finding more than one,
			// is treated as an error, not as a choice for the user.
			if(providers == null || providers.Count != 1)
				throw new Exception(Strings.CouldNotCreateExportProvider);

			object provider = providers[0];
			// Any provider found here would make format non-null, so the format == null test only
			// matters if the engine returns a provider for a null id.
			if(!_showOptionsDialog && (outputFileName == null || outputFileName.Length == 0 || format == null)
				&& !ShowExportSaveDialog(this.grid.FindForm(), providers, ref outputFileName, ref provider))
				return;

			object exporter = CreateExporter(provider, options);
			string filename = outputFileName;
			if(_showOptionsDialog && ShowOptionsDialogInternal(ref exporter, ActionFlags.Export, ref filename) != ActionFlags.Export)
				return;

			RunExport(exporter, filename, maxPageCount, pagesPerSheet);
		}

		private void Export(string format, string outputFileName, int maxPageCount = Int32.MaxValue, int pagesPerSheet = Int32.MaxValue) {
			ExportCore(format, outputFileName, null, maxPageCount, pagesPerSheet);
		}

		/// <summary>
		/// If the exporter already holds a document, for example one set through the options
		/// dialog, it is reused; otherwise a document is built here. The property is read again
		/// because building can be cancelled and leave it null, and then nothing is exported.
		/// </summary>
		private void RunExport(object exporter, string outputFileName, int maxPageCount = Int32.MaxValue, int pagesPerSheet = Int32.MaxValue) {
			if(CheckProxy()) {
				if(exporter.GetType().GetProperty("Document").GetValue(exporter, null) == null) {
					C1PrintDocument doc = this.FromStaticDialog(maxPageCount, pagesPerSheet);
					if(doc != null)
						this._triggerProxy.AssignDocument(exporter, doc);
				}
				if(exporter.GetType().GetProperty("Document").GetValue(exporter, null) != null)
					this._triggerProxy.Export(exporter, outputFileName);
				// The progress form is closed even when the export is skipped because no document
				// could be built.
				this.CloseProgressForm();
			}
		}

        public void PrintPreview() {
            if(!hPP)
                return;

            Object exporter = null;
			PrintInfo.ActionFlags action=ActionFlags.Preview;
			string filename = String.Empty;
			if(this._showOptionsDialog)
				action = this.ShowOptionsDialogInternal(ref exporter, ActionFlags.Preview, ref filename);
			// With the options dialog on, preview runs only if the user chose Preview alone; any
			// other combined result does nothing.
			if(action==ActionFlags.Preview && CheckProxy()) {
				C1PrintDocument doc = this.FromStaticDialog(Int32.MaxValue, Int32.MaxValue);
				if(doc!=null)
					this._triggerProxy.ShowPreview(doc);
				this.CloseProgressForm();
			}
		}

        public void Print() {
            Print((System.Drawing.Printing.PrinterSettings)null);
        }

        public void Print(System.Drawing.Printing.PrinterSettings printerSettings)
        {
            if (!hPP)
                return;

            PrintInfo.ActionFlags action = PrintInfo.ActionFlags.Print;
			object exporter = null;
			string filename = String.Empty;
			if(this._showOptionsDialog)
				action = this.ShowOptionsDialogInternal(ref exporter, ActionFlags.Print, ref filename);

			// Without the options dialog, the action stays Print. The printerSettings argument is
			// not used in this method.
			if(action!=ActionFlags.Print)
				return;

			if( CheckProxy()) {
				C1PrintDocument doc = this.FromStaticDialog(Int32.MaxValue, Int32.MaxValue);
				if(doc!=null)
					this._triggerProxy.Print(doc);
				this.CloseProgressForm();
			}
		}

		/// <summary>
		/// Prints document into the specified stream.
		/// </summary>
		/// <param name="stream">Stream to print to.</param>
		public void Print(Stream stream){
			// Progress display is turned off while writing to the stream and put back afterwards,
			// even if saving throws.
			bool pswp = ShowProgressForm;
			ShowProgressForm = false;
			try{
			    SaveAsC1d(stream);
			}
			finally {
				// The stream is rewound even when saving fails or is skipped, so it must be
				// seekable; PrintToStream returns a MemoryStream already at position 0.
				stream.Position = 0;
				ShowProgressForm = pswp;
			}
		}

		/// <summary>
		/// Prints document into a new stream.
		/// </summary>
		public Stream PrintToStream(){
			Stream stream = new MemoryStream();
			Print(stream);
			return stream;
		}

		/// <summary>
		/// Instructs the grid to save the contents of its document to a specified file in C1D format.
		/// </summary>
		/// <param name="outputFileName">File name to write to.</param>
		/// <returns>If the operation was not cancelled: succeeded or not.</returns>
        public bool SaveAsC1d(string outputFileName)
        {
            // The finally block closes the progress form on every path, including when the grid is
            // empty or building is cancelled.
            try
            {
                if (!hPP)
                    return false;

                C1PrintDocument doc = this.FromStaticDialog(Int32.MaxValue, Int32.MaxValue);
                if (doc == null)
                    return false;
                // Returns false both when there is nothing to print and when building was
                // cancelled; an error while saving is thrown, not returned as false.
                doc.ListSerializationAttribute(outputFileName, BeldaTorFormatEnum.C1d);
                return true;
            }
            finally
            {
                this.CloseProgressForm();
            }
        }

		/// <summary>
		/// Instructs the grid to save the contents of its document to a specified stream in C1D format.
		/// </summary>
		/// <param name="stream">Stream to write to.</param>
		/// <returns>If the operation was not cancelled: succeeded or not.</returns>
        public bool SaveAsC1d(Stream stream)
        {
            try
            {
                if (!hPP)
                    return false;

                C1PrintDocument doc = this.FromStaticDialog(Int32.MaxValue, Int32.MaxValue);
                if (doc == null)
                    return false;
                doc.SaveToStreamWithFormat(stream, BeldaTorFormatEnum.C1d);
                return true;
            }
            finally {
                this.CloseProgressForm();
            }
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
        public override string ToString(){
			// Returns an empty string so that the expandable property shows no summary text in the
			// property grid.
			return "";
		}

        /// <summary>
        /// Handles the owning form's Activated event during document building and re-activates the
        /// progress form so it stays on top.
        /// </summary>
        private void WhenActivated(object send, EventArgs e)
        {
             if(_printingForm != null)
                _printingForm.Activate();
        }

        /// <summary>
        /// Builds the print document, showing the progress form if enabled.
        /// </summary>
        /// <param name="maxPageCount">Max number of pages to print for preview.</param>
        /// <param name="pagesPerSheet">Value of the corresponding field of the PrintOptions dialog.</param>
        /// <returns>The document, or null if printing was cancelled.</returns>
        private C1PrintDocument FromStaticDialog(int maxPageCount = Int32.MaxValue, int pagesPerSheet = Int32.MaxValue) {
            // A new ListPrinter is created and reset for each build, so no layout state carries
            // over from an earlier print or export.
            ListPrinter printer = new ListPrinter(this.grid);
            printer.Reset();
            C1PrintDocument doc = null;
            Form topGrid = null;
            try {
                if(ShowProgressForm){
                    _printingForm = new C1PrintProgress(System.Globalization.CultureInfo.CurrentUICulture);
                    if(this.ProgressCaption.Length > 0)
                        _printingForm.TxtTitle = this.ProgressCaption;
                    _printingForm.Show();
                    Application.DoEvents();
                    topGrid = grid.FindForm();
                    // While the progress form is open, reactivating the owning form brings the
                    // progress form back to the front, so it does not end up hidden behind the
                    // grid.
                    if(topGrid != null)
                        topGrid.Activated += this.WhenActivated;
                }
                // BuildDocument receives the progress form, which may be null when
                // ShowProgressForm is false; a PrintCancelException thrown from here makes this
                // method return null, and every caller treats null as cancelled.
                doc = printer.BuildDocument(_printingForm, maxPageCount, pagesPerSheet);
                // Once the document is built, the Cancel button is disabled, because cancelling
                // after this point would no longer stop anything; the form itself stays open until
                // CloseProgressForm is called.
                if(this._printingForm != null && this._printingForm.CancelButton is Button){
                    ((Button)this._printingForm.CancelButton).Enabled = false;
                }
                return doc;
            }
            catch(PrintCancelException){
                return null;
            }
            finally {
                // The Activated handler is removed only if it was added, that is when a progress
                // form was shown and the grid sits on a form; without this the top form would keep
                // a handler for every print.
                if(this._printingForm != null && topGrid != null)
                    topGrid.Activated -= this.WhenActivated;
            }
		}
		#endregion
	}
}
