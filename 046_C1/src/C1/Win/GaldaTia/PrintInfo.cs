using System;
using System.IO;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Reflection;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;
using System.Security;
using System.Security.Permissions;
using C1.Win.GaldaTia.BaseGrid;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Localization;
using C1.TalreNex;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Contains options that determine how the grid is printed.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Localizable(true)]
	public class PrintInfo
	{
		/// <summary>
		/// Indicates how empty space left on a printed 
		/// page is handled.
		/// </summary>
		public enum FillEmptyEnum : int
		{
			///<summary>Enlarge all columns to fill entire area.</summary>
			ExtendAll = 0,
			///<summary>No action taken.</summary>
			None = 1,
			///<summary>Only enlarge the last column.</summary>
			ExtendLast = 2
		}

		/// <summary>
		/// Indicates how grid will be broken into horizontal pages.
		/// </summary>
		public enum PageBreaksEnum : int
		{
			///<summary>Shrink to make all columns fit on the page.</summary>
			FitIntoArea = 0,
			///<summary>Do not change column widths.</summary>
			ClipInArea = 1,
			///<summary>split columns between pages.</summary>
			OnSplit = 2,
			///<summary>Never split columns between pages.</summary>
			OnColumn = 3
		}

		/// <summary>
		/// Indicates how word wrap in grid cells is determined when grid is printed.
		/// </summary>
		public enum WrapTextEnum : int
		{
			///<summary>All text is word wrapped.</summary>
			Wrap = 0,
			///<summary>No text is word wrapped.</summary>          
			NoWrap = 1,
			///<summary>Determined by the AllowW on each column.</summary>
			LikeColumn = 2
		}

		/// <summary>
		/// Specifies how row height is determined when grid is printed.
		/// </summary>
		public enum RowHeightEnum : int
		{
			///<summary>Rows are stretched to fit in the given space.</summary>
			StretchToFit = 0,
			///<summary>All rows are uniform.</summary>
			LikeGrid = 1,
			///<summary>Row heights are stretched up to the PrintInfo.MaxRowHeight.</summary>
			StretchToMax = 2
		}

		/// <summary>
		/// Specifies how grid lines are rendered when the grid is printed.
		/// </summary>
		public enum GridLinesEnum : int
		{
			///<summary>Grid lines are always rendered.</summary>
			Always = 0,
			///<summary>Grid lines are never rendered.</summary>
			None = 1
		}

		/// <summary>
		/// Specifies how row height for TrueDBGrid is measured.
		/// </summary>
		public enum MeasurementDeviceEnum : int
		{
			///<summary>Printer device.</summary>
			Printer = 0,
			///<summary>Screen device.</summary>
			Screen = 1
		}

		[SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue")]
		[Flags()]
		public enum ActionFlags
		{
			None = 0,
			Print = 0x1,
			Preview = 0x2,
			Export = 0x4,
			/// <summary>
			/// All bits set, so it covers every action, including ones added later.
			/// </summary>
			MaskAll = unchecked((int)~0)
		}

		internal delegate void ExportDocumentHandler(object exportProvider);

		internal Style headerStyle;
		internal Style footerStyle;
		internal GaldaTia grid;
		/// <summary>
		/// In hundredths of an inch, so the default of 30 is 0.3 inch.
		/// </summary>
		private int m_pageHeaderHeightHundredths = 30;
		private string m_pageHeaderString = "";
		private string m_pageFooterString = "";
		private int m_pageFooterHeightHundredths = 30;
		private bool m_repeatColumnFooters;
		private bool m_repeatGridHeader;
		private bool m_repeatSplitHeaders;
		private bool m_repeatColumnHeaders = true;
		private bool m_useGridColors = true;
		private bool m_ownerDrawPageHeader;
		private bool m_ownerDrawPageFooter;
		private FillEmptyEnum m_fillAreaWidth;
		private PageBreaksEnum m_pageBreak;
		private PageSettings m_pageSettings;
		private WrapTextEnum m_wrapText;
		private RowHeightEnum m_varRowHeight;
		private GridLinesEnum m_gridLines;
		/// <summary>
		/// In hundredths of an inch, so the default of 30 is 0.3 inch.
		/// </summary>
		private int m_maxRowHeight = 30;
		private bool m_showOptionsDialog;
		private bool m_showProgressForm = true;
		private bool m_showSelection = true;
		private bool m_printEmptyGrid;
		private C1PrintProgress m_progressForm;
		private bool m_printHorizSplits;
		private ExportService m_helper;
		private string m_progressFormCaption = string.Empty;
		private string m_previewStringFormClassName = string.Empty;
		private string m_printOptionsFormClassName = string.Empty;
		private bool m_oneFormPerPage = true;

		/// <summary>
		/// Whether to print checkbox icons instead of boolean values.
		/// </summary>
		[DefaultValue(true)]
		[C1Description("PrintInfo.PrintCheckbox", "The value indicating whether to print checkbox icons instead of boolean values.")]
		public bool PrintCheckbox { get; set; } = true;

		/// <summary>
		/// Create a print info object.
		/// </summary>
		internal PrintInfo(GaldaTia grid)
		{
			this.grid = grid;
			this.InitializeStyles();

			this.m_pageSettings = new PageSettings();
			// Starts equal to the default name, which ShouldSerializePreviewFormClassName treats
			// as unset.
			this.m_previewStringFormClassName = PrintForm.GetFormType().FullName;
		}

		/// <summary>
		/// Shallow copy used only as a snapshot for PrintInfoHasChanged. The styles and page
		/// settings are not copied, so headerStyle, footerStyle and m_pageSettings stay null in the
		/// copy.
		/// </summary>
		private PrintInfo(PrintInfo ToCopy)
		{
			m_pageHeaderHeightHundredths = ToCopy.m_pageHeaderHeightHundredths;
			m_pageHeaderString = ToCopy.m_pageHeaderString;
			m_pageFooterString = ToCopy.m_pageFooterString;
			m_pageFooterHeightHundredths = ToCopy.m_pageFooterHeightHundredths;
			m_repeatColumnFooters = ToCopy.m_repeatColumnFooters;
			m_repeatGridHeader = ToCopy.m_repeatGridHeader;
			m_repeatSplitHeaders = ToCopy.m_repeatSplitHeaders;
			m_repeatColumnHeaders = ToCopy.m_repeatColumnHeaders;
			m_useGridColors = ToCopy.m_useGridColors;
			m_ownerDrawPageHeader = ToCopy.m_ownerDrawPageHeader;
			m_ownerDrawPageFooter = ToCopy.m_ownerDrawPageFooter;
			m_fillAreaWidth = ToCopy.m_fillAreaWidth;
			m_pageBreak = ToCopy.m_pageBreak;
			m_wrapText = ToCopy.m_wrapText;
			m_varRowHeight = ToCopy.m_varRowHeight;
			m_gridLines = ToCopy.m_gridLines;
			m_maxRowHeight = ToCopy.m_maxRowHeight;
			m_showOptionsDialog = ToCopy.m_showOptionsDialog;
			m_showProgressForm = ToCopy.m_showProgressForm;
			m_showSelection = ToCopy.m_showSelection;
			m_printEmptyGrid = ToCopy.m_printEmptyGrid;
			grid = ToCopy.grid;
			m_progressForm = ToCopy.m_progressForm;
			m_printHorizSplits = ToCopy.m_printHorizSplits;
			m_progressFormCaption = ToCopy.m_progressFormCaption;
			m_previewStringFormClassName = ToCopy.m_previewStringFormClassName;
			m_printOptionsFormClassName = ToCopy.m_printOptionsFormClassName;
			m_helper = ToCopy.m_helper;
			m_oneFormPerPage = ToCopy.m_oneFormPerPage;
		}

		internal void InitializeStyles()
		{
			headerStyle = new Style(grid.GetNamedStyle(null), grid);
			footerStyle = new Style(grid.GetNamedStyle(null), grid);
		}

		internal void ResetPageFooterStyle()
		{
			footerStyle = new Style(grid.GetNamedStyle(null), grid);
		}

		internal void ApplyStyles(GaldaTia trueDbGrid)
		{
			// Both styles are attached only when the header style has a name; the footer follows
			// the header's test.
			if (headerStyle.meName.Length > 0)
			{
				headerStyle.AttachFrame(trueDbGrid);
				footerStyle.AttachFrame(trueDbGrid);
			}
		}

		#region API methods

		/// <summary>
		/// Exports a grid to outputFileName using the extension to determine the export provider.
		/// </summary>
		/// <param name="outputFileName"></param>
		internal void Export(string outputFileName)
		{
			Print(null, outputFileName);
		}

		/// <summary>
		/// Exports a grid to a HTML file
		/// </summary>
		/// <param name="outputFileName"></param>
		internal void ExportHtml(string outputFileName)
		{
			Print("htm", outputFileName);
		}

		/// <summary>
		/// Exports a grid to a PDF file.
		/// </summary>
		/// <param name="outputFileName"></param>
		internal void ExportPdf(string outputFileName)
		{
			Print("pdf", outputFileName);
		}

		/// <summary>
		/// Exports a grid to a RTF file
		/// </summary>
		/// <param name="outputFileName"></param>
		internal void ExportRtf(string outputFileName)
		{
			Print("rtf", outputFileName);
		}

		/// <summary>
		/// Exports a grid to a Excel file
		/// </summary>
		/// <param name="outputFileName"></param>
		internal void ExportXlsx(string outputFileName)
		{
			Print("xlsx", outputFileName);
		}

		internal void ExportExcelWithOptions(string outputFileName, bool pagePerSheet, bool DetectFormats = true)
		{
			PrintExcel("xlsx", outputFileName, new ExcelExportOptions(pagePerSheet, DetectFormats));
		}

		internal void UpdateProgress(string txt)
		{
			if (m_progressForm != null)
			{
				m_progressForm.TxtPrinting = txt;
				// Pumps the message loop so a click on the progress form's cancel button is seen
				// before CancelClicked is read.
				Application.DoEvents();

				// An empty text means the work is done, so the form is only hidden. Cancel is
				// checked only for non-empty texts, so a late click after completion throws
				// nothing.
				if (txt == "")
				{
					m_progressForm.Hide();
				}
				else if (m_progressForm.CancelClicked)
				{
					// Caught in createExportOptions, which then returns null instead of a
					// document.
					throw new PrintCancelException();
				}
			}
		}

		internal void CloseProgress()
		{
			if (m_progressForm != null)
			{
				m_progressForm.Close();
				m_progressForm.Dispose();
				m_progressForm = null;
			}
		}

		internal void ExportWithDialog()
		{
			// Ask user for export parameters.
			// Export unless the user cancels.
			object ExportProvider = null;
			string OutputFileName = string.Empty;

			ActionFlags flags = PromptUser(ref ExportProvider, ActionFlags.Export, ref OutputFileName);

			// Nothing is exported when the user cancels or picks no provider.
			if (flags == ActionFlags.None || ExportProvider == null)
			{
				return;
			}

			// No page or row limits apply on this path.
			DoExport(ExportProvider, OutputFileName, int.MaxValue, int.MaxValue);
		}

		internal void ExportByExtension(string aOutputFileName)
		{
			// Exports to the provider matching the extension of the file name.
			// Nothing is done if the file name has no extension.
			string type = Path.GetExtension(aOutputFileName);
			// A name without an extension gives an empty string, and then nothing is exported.
			if ((type is null) || (type.Length == 0))
			{
				return;
			}
			type = type.ToLower();
			if ((type[0] == '.'))
			{
				type = type.Remove(0, 1);
			}
			// "html" is mapped to "htm", the provider key that ExportHtml also uses.
			if ((type == "html"))
			{
				type = "htm";
			}
			Print(type, aOutputFileName);
		}

		/// <summary>
		/// Help specify a file name for a document or filter to a specific export provider.
		/// </summary>
		/// <param name="Owner"></param>
		/// <param name="Providers"></param>
		/// <param name="OutputFileName"></param>
		/// <param name="ExportProvider"></param>
		/// <returns></returns>
		internal static bool ShowExportFileDialog(Form Owner, List<object> Providers, ref string OutputFileName, ref object ExportProvider)
		{
			// Show a dialog that lets the use specify a file name.
			System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
			dlg.FileName = OutputFileName;
			dlg.Title = Localization.Strings.ExportTo;
			dlg.Filter = ExportService.FormatFilter(Providers);
			for (int i = 0; (i < Providers.Count); i++)
			{
				if (Providers[i] == ExportProvider)
				{
					// FilterIndex is 1-based, so the provider at list index 0 is filter 1.
					dlg.FilterIndex = (i + 1);
					break;
				}
			}
			if (dlg.ShowDialog(Owner) != DialogResult.OK)
			{
				return false;
			}
			// get export provider
			ExportProvider = Providers[(dlg.FilterIndex - 1)];
			// get file name
			OutputFileName = dlg.FileName;
			return true;
		}

		internal static List<object> GetExportProviders(string ExportType)
		{
			// Look for loaded instances of the provider engine
			if (!ExportService.Loaded)
			{
				ExportService.Load();
			}
			if (ExportService.Loaded)
			{
				// get providers
				if (!((ExportType == null)) && ExportType.Length > 0)
				{
					return ExportService.GetProvider(ExportType);
				}
				return ExportService.GetProviders();
			}
			return new List<object>();
		}

		internal static object ConfigureExporter(object baseProvider, PrintInfo.ExcelExportOptions excelOptions)
		{
			// The exporter is created and configured through reflection, so a provider only needs
			// the members it is given. Properties it lacks are skipped.
			object Exporter = baseProvider.GetType().GetMethod("NewExporter").Invoke(baseProvider, null);

			if (Exporter != null && excelOptions != null)
			{
				// With the default options (no page per sheet, formats detected) nothing is set.
				if (excelOptions.PagePerSheet || !excelOptions.DetectFormats)
				{
					// Failures while setting the options are swallowed, so the exporter is still
					// returned, using its own defaults.
					try
					{
						// Page-per-sheet output also turns pagination on and EMF+ parsing off.
						if (excelOptions.PagePerSheet)
						{
							var pgprop = Exporter.GetType().GetProperty("PagePerSheet");
							if (pgprop != null)
								pgprop.SetValue(Exporter, excelOptions.PagePerSheet, null);

							pgprop = Exporter.GetType().GetProperty("Paginated");
							if (pgprop != null)
								pgprop.SetValue(Exporter, true, null);

							pgprop = Exporter.GetType().GetProperty("ParseEmfPlus");
							if (pgprop != null)
								pgprop.SetValue(Exporter, false, null);
						}
						if (!excelOptions.DetectFormats)
						{
							var pgprop = Exporter.GetType().GetProperty("DetectFormats");
							if (pgprop != null)
								pgprop.SetValue(Exporter, false, null);
						}
					}
					catch
					{
						//ignored
					}
				}
			}
			return Exporter;
		}

		/// <summary>
		/// Creates an exporter from the specified export provider.
		/// </summary>
		/// <param name="baseProvider">The export provider instance as returned by enumerating the list of object returned by the GetProviders method.</param>
		/// <returns>The new exporter instance.</returns>
		internal static object ConfigureDefaultExporter(object baseProvider)
		{
			return ConfigureExporter(baseProvider, null);
		}

		#endregion

		#region overrides

		/// <summary>
		/// Convert to string for display in property grid.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "";
		}
		#endregion

		#region helper methods


		//This function checks to see what has changed in the print info
		//if anything from a list of things has changed, then we should set the bound
		//print info.
		private bool PrintInfoHasChanged(PrintInfo NewPrintInfo)
		{
			//compare things you own
			if (m_pageHeaderHeightHundredths != NewPrintInfo.m_pageHeaderHeightHundredths)
				return true;
			if (m_pageHeaderString != NewPrintInfo.m_pageHeaderString)
				return true;
			if (m_pageFooterString != NewPrintInfo.m_pageFooterString)
				return true;
			if (m_pageFooterHeightHundredths != NewPrintInfo.m_pageFooterHeightHundredths)
				return true;
			if (m_repeatColumnFooters != NewPrintInfo.m_repeatColumnFooters)
				return true;
			if (m_repeatGridHeader != NewPrintInfo.m_repeatGridHeader)
				return true;
			if (m_repeatSplitHeaders != NewPrintInfo.m_repeatSplitHeaders)
				return true;
			if (m_repeatColumnHeaders != NewPrintInfo.m_repeatColumnHeaders)
				return true;
			if (m_useGridColors != NewPrintInfo.m_useGridColors)
				return true;
			if (m_ownerDrawPageHeader != NewPrintInfo.m_ownerDrawPageHeader)
				return true;
			if (m_ownerDrawPageFooter != NewPrintInfo.m_ownerDrawPageFooter)
				return true;
			if (m_fillAreaWidth != NewPrintInfo.m_fillAreaWidth)
				return true;
			if (m_pageBreak != NewPrintInfo.m_pageBreak)
				return true;
			if (m_wrapText != NewPrintInfo.m_wrapText)
				return true;
			if (m_varRowHeight != NewPrintInfo.m_varRowHeight)
				return true;
			if (m_gridLines != NewPrintInfo.m_gridLines)
				return true;
			if (m_maxRowHeight != NewPrintInfo.m_maxRowHeight)
				return true;
			if (m_showSelection != NewPrintInfo.m_showSelection)
				return true;
			if (m_printEmptyGrid != NewPrintInfo.m_printEmptyGrid)
				return true;
			if (m_printHorizSplits != NewPrintInfo.m_printHorizSplits)
				return true;
			if (m_oneFormPerPage != NewPrintInfo.m_oneFormPerPage)
				return true;

			return false;
		}

		private void onExportDocument(object exportProvider)
		{
			if (this.ExportHelperLoaded())
			{
				// The document is built with no file name, so the xlsx format flag stays off.
				this.m_helper.SetExportDocument(exportProvider, this.createExportOptions("", int.MaxValue, int.MaxValue));
				this.CloseProgress();
			}
		}


		private void DoProgressDlgCancel(object sender, EventArgs e)
		{
			if (m_progressForm != null)
			{
				m_progressForm.Activate();
			}
		}

		private ActionFlags PromptUser(ref object ExportProvider, PrintInfo.ActionFlags Mask, ref string OutputFileName)
		{
			// Find the type we will create:
			Type type = FindTypeByName.Find(PrintOptionsFormClassName);
			if (type == null)
				throw new ArgumentException(string.Format(Localization.Strings.CouldNotFindType, PrintOptionsFormClassName));

			if (typeof(PrintOptionsForm).IsAssignableFrom(type) == false)
				throw new ArgumentException(string.Format(Localization.Strings.PrintOptionsFormType, typeof(PrintOptionsForm).FullName));


			// The type was checked above to derive from PrintOptionsForm, so null here means it
			// could not be created.
			PrintOptionsForm dlg = Activator.CreateInstance(type) as PrintOptionsForm;
			if (dlg == null)
				throw new ArgumentException(string.Format(Localization.Strings.CouldNotCreatePrintOptions, type.FullName));

			dlg.Initilize(DisplayCulture);
			// hook up member variables
			// exporter
			dlg.Exporter = ExportProvider;
			dlg.SetExportDocument = onExportDocument;
			// file name
			dlg.OutputFileName = OutputFileName;
			// default action
			dlg.Action = PrintInfo.ActionFlags.Print | PrintInfo.ActionFlags.Preview;
			dlg.ActionMask = Mask;
			// local values:
			dlg.RowHeight = this.VarRowHeight;
			dlg.PageBreaks = PageBreak;
			dlg.FillEmpty = FillAreaWidth;
			dlg.WrapText = WrapText;
			dlg.m_chkColFooter.Checked = m_repeatColumnFooters;
			dlg.m_chkColHeader.Checked = m_repeatColumnHeaders;
			dlg.m_chkUseGridColors.Checked = m_useGridColors;
			dlg.m_chkGridHeader.Checked = m_repeatGridHeader;
			dlg.m_chkSplitHeader.Checked = m_repeatSplitHeaders;
			dlg.m_chkPrintHorzSplits.Checked = m_printHorizSplits;
			dlg.m_chkShowProgress.Checked = m_showProgressForm;
			dlg.m_chkOneFormPerPage.Checked = m_oneFormPerPage;
			// The casts rely on the combo items being in the same order as the enum values, for
			// example ClipInArea = 1 selects the second item.
			dlg.m_cmbHorzPageBreak.SelectedIndex = ((int)(m_pageBreak));
			dlg.m_cmbStretchToWidth.SelectedIndex = ((int)(m_fillAreaWidth));
			dlg.m_cmbWrapText.SelectedIndex = ((int)(m_wrapText));
			dlg.m_txtFooter.Text = m_pageFooterString;
			dlg.m_txtHeader.Text = m_pageHeaderString;
			dlg.m_numFooterHeight.Value = m_pageFooterHeightHundredths;
			dlg.m_numHeaderHeight.Value = m_pageHeaderHeightHundredths;
			// The range is set before Value because NumericUpDown throws when Value lies outside
			// Minimum and Maximum. The range is 0 to 64000.
			dlg.m_numMaxRowHeight.Maximum = new decimal(64000);
			dlg.m_numMaxRowHeight.Minimum = 0;
			dlg.m_numMaxRowHeight.Value = m_maxRowHeight;

			PrintInfo previousPrintInfo = new PrintInfo(this);

			System.Windows.Forms.DialogResult result = DialogResult.Cancel;
			try
			{
				result = dlg.ShowDialog();
			}
			catch
			{
				result = DialogResult.Abort;
			}

			if (result != DialogResult.OK)
			{
				dlg.Dispose();
				return ActionFlags.None;
			}

			ExportProvider = dlg.Exporter;
			OutputFileName = dlg.OutputFileName;
			//save the values for use next time
			m_repeatColumnFooters = dlg.m_chkColFooter.Checked;
			m_repeatColumnHeaders = dlg.m_chkColHeader.Checked;
			m_useGridColors = dlg.m_chkUseGridColors.Checked;
			m_showProgressForm = dlg.m_chkShowProgress.Checked;
			m_repeatGridHeader = dlg.m_chkGridHeader.Checked;
			m_repeatSplitHeaders = dlg.m_chkSplitHeader.Checked;
			m_printHorizSplits = dlg.m_chkPrintHorzSplits.Checked;
			m_oneFormPerPage = dlg.m_chkOneFormPerPage.Checked;
			m_pageFooterString = dlg.m_txtFooter.Text;
			m_pageHeaderString = dlg.m_txtHeader.Text;
			// The decimal values are truncated to int, so a value of 30.9 is stored as 30.
			m_pageFooterHeightHundredths = (int)dlg.m_numFooterHeight.Value;
			m_pageHeaderHeightHundredths = (int)dlg.m_numHeaderHeight.Value;
			m_maxRowHeight = (int)dlg.m_numMaxRowHeight.Value;
			// WrapText is assigned before VarRowHeight because its setter can change VarRowHeight.
			// In this order the row height chosen in the dialog is the one kept.
			this.WrapText = dlg.WrapText;
			this.FillAreaWidth = dlg.FillEmpty;

			this.PageBreak = dlg.PageBreaks;
			this.VarRowHeight = dlg.RowHeight;
			//save Action until it gets cleaned up
			ActionFlags action = dlg.Action;

			dlg.Dispose();

			// Only a non-null exporter has a cached document to discard.
			if ((ExportProvider != null) && (PrintInfoHasChanged(previousPrintInfo)))
			{
				//if our current print info is different from when we got it,
				//reset the the export provider's document so it regenerates.
				if (ExportHelperLoaded())
					this.m_helper.SetExportDocument(ExportProvider, null);
			}

			return action;
		}

		#region exportHelper
		// This routine, called whenever a print method is called,
		// makes sure the export helper is created:
		private bool ExportHelperLoaded()
		{
			// Loading is attempted on every call. A failed load gives false, and callers then do
			// nothing.
			if (!(ExportService.Loaded))
			{
				ExportService.Load();
			}
			if (m_helper == null)
			{
				m_helper = new ExportService(this);
			}

			if (this.m_helper != null && ExportService.Loaded)
			{
				return true;
			}
			return false;
		}

		// Creates a document based on the specified export options:
		private C1PrintDocument createExportOptions(string FileName = "", int maxPageCount = int.MaxValue, int maxRowCount = int.MaxValue)
		{
			// The builder is disposed after the document is created. The document itself is
			// returned to the caller.
			using (PrintDocumentBuilder h = new PrintDocumentBuilder(this.grid))
			{
				h.Reset();

				string ext = getFileExt(FileName);
				// Set for both .xlsx and .xls names; the comparison uses the lower-cased
				// extension.
				h.m_XlsxFMt = (ext == "xlsx") || (ext == "xls");

				C1PrintDocument doc = null;
				Form form = null;
				try
				{
					// The progress form is kept in m_progressForm so UpdateProgress and
					// CloseProgress can reach it. Callers must call CloseProgress afterwards.
					if (ShowProgressForm)
					{
						this.m_progressForm = new C1PrintProgress(DisplayCulture);
						if (this.m_progressFormCaption.Length > 0)
						{
							this.m_progressForm.TxtTitle = (this.m_progressFormCaption);
						}
						this.m_progressForm.Show();
						form = grid.FindForm();
						if (form != null)
						{
							// While the progress form is shown, activating the grid's form brings
							// the progress form back to the front. The handler is removed in the
							// finally block whether or not building succeeds.
							form.Activated += new EventHandler(DoProgressDlgCancel);
						}
					}
					doc = h.BuildDocument(this.m_progressForm, maxPageCount, maxRowCount);
					if (m_progressForm != null)
					{
						// Once the document exists, the remaining steps can no longer be cancelled
						// from the progress form.
						m_progressForm.CanCancel = false;
					}

				}
				catch (PrintCancelException)
				{
					// A user cancel yields null. Callers check for null and still close the
					// progress form.
					return null;
				}
				finally
				{
					// The handler was added only when a progress form was created and the grid had
					// a form, so it is removed only under the same pair of conditions.
					if ((this.m_progressForm != null) && (form != null))
					{
						form.Activated -= new EventHandler(DoProgressDlgCancel);
					}
				}
				return doc;
			}
		}

		// Determines if there is data in the grid
		private bool DocumentState
		{
			get
			{
				// True only when view state exists and either CursorKind is positive or empty
				// grids may be printed.
				return grid.viewManager.ActiveView != null && (grid.CursorKind() > 0 || m_printEmptyGrid);
			}
		}

		// Gets the extension portion of a file, if possible.
		// Returns empty string if an extension cannot be found.
		private string getFileExt(string FileName)
		{
			string type = Path.GetExtension(FileName);
			if (((type != null)) && (type.Length > 0))
			{
				type = type.ToLower();
				if ((type[0] == '.'))
				{
					type = type.Remove(0, 1);
				}
			}
			// A null or empty extension is returned unchanged.
			return type;
		}

		internal class ExcelExportOptions
		{
			public ExcelExportOptions(bool PagePerSheet, bool DetectFormats)
			{
				this.PagePerSheet = PagePerSheet;
				this.DetectFormats = DetectFormats;
			}

			public bool PagePerSheet { get; set; }
			public bool DetectFormats { get; set; }
		}

		private void PrintExcel(string type, string FileName, ExcelExportOptions excelOptions)
		{
			int PageCountLimit = int.MaxValue;
			int RowCountLimit = int.MaxValue;

			string extension = Path.GetExtension(FileName);

			// The extension is matched exactly and overrides the type passed in. Limits are 16384
			// pages and 1048576 rows for .xlsx, and 256 pages and 65536 rows for .xls. Any other
			// extension keeps int.MaxValue for both.
			if (extension == ".xlsx")
			{
				// Excel 2003 Row limit is 65,536. 
				// Excel 2003 Column count is 256
				// The max pages is 16384.
				PageCountLimit = 16384;
				RowCountLimit = 1048576;
				type = "xlsx";
			}
			else if (extension == ".xls")
			{
				PageCountLimit = 256;
				RowCountLimit = 65536;
				type = "xls";
			}

			// Nothing is exported when the grid has no view state, or has no data and
			// PrintEmptyGrid is off.
			if (this.DocumentState == false)
			{
				return;
			}
			else if (this.ExportHelperLoaded() == false)
			{
				return;
			}

			List<object> Providers = GetExportProviders(type);
			// The type must map to at least one provider. With no type, all providers are offered
			// to the user to choose from.
			if ((Providers == null) || (Providers.Count == 0))
			{
				throw new Exception(Localization.Strings.CouldNotCreateExportProvider);
			}

			// Use the dialog to select the exporter
			object ExportProvider = Providers[0];
			// The file dialog is shown only when the options dialog is off and the name or type is
			// missing. With the options dialog on, the file is chosen there instead.
			if (!this.ShowOptionsDialog && (FileName == null || FileName.Length == 0 || type == null))
			{
				if (!ShowExportFileDialog(this.grid.FindForm(), Providers, ref FileName, ref ExportProvider))
				{
					return;
				}
			}

			// Excel options are applied before the dialog, so the exporter passed to PromptUser
			// already carries them.
			object exporter = ConfigureExporter(ExportProvider, excelOptions);

			// Show the output dialog if needed
			string outputFile = FileName;

			// Export goes ahead only when the dialog's action is exactly Export. A cancelled
			// dialog gives None, and any combined or other action ends the call without exporting.
			if (this.ShowOptionsDialog && (this.PromptUser(ref exporter, ActionFlags.Export, ref outputFile) != ActionFlags.Export))
			{
				return;
			}

			DoExport(exporter, outputFile, PageCountLimit, RowCountLimit);
		}

		// Handles calling Print or export in a central location.
		private void Print(string type, string FileName)
		{
			PrintExcel(type, FileName, null);
		}

		private void DoExport(object exporter, string FileName, int PageCountLimit = int.MaxValue, int RowCountLimit = int.MaxValue)
		{
			if (!ExportHelperLoaded())
				return;

			//if we don't already have a preview doc, create one and use it
			//we should always run CreateExportOptions if we do not have a preview doc
			//Because customers change ShowOptionsDialog during runtime and we need
			//to regenerate the preview document
			PropertyInfo prop = exporter.GetType().GetProperty("Document");
			// A document is built only when the exporter has none yet. PromptUser sets it back to
			// null when the dialog changed any compared setting, so a changed setting leads to a
			// rebuild and an unchanged one reuses the earlier document.
			if (prop.GetValue(exporter, null) == null)
			{
				C1PrintDocument doc = createExportOptions(FileName, PageCountLimit, RowCountLimit);
				if (doc != null)
					m_helper.SetExportDocument(exporter, doc);
			}

			// Checked again because createExportOptions returns null when the user cancels. In
			// that case nothing is exported, but the progress form is still closed below.
			if (prop.GetValue(exporter, null) != null)
			{
				// Now perform the actual export:
				m_helper.Export(exporter, FileName);
			}

			CloseProgress();

		}
		#endregion
		#endregion

		/// <summary>
		/// The device that is used to calculate row height.
		/// </summary>
		public MeasurementDeviceEnum MeasurementDevice { get; set; } = MeasurementDeviceEnum.Screen;

		/// <summary>
		/// The name of the device used to calculate row height. 
		/// </summary>
		public string MeasurementPrinterName { get; set; }
		#region Properties

		/// <summary>
		/// Whether rows can split between pages.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("PrintInfo.RowCanSplit", "Indicates whether the grid rows can split between pages.")]
		public bool RowCanSplit { get; set; }

		/// <summary>
		/// Determines whether grid colors are printed when printing the grid.
		/// </summary>
		[DefaultValue(true)]
		[Localizable(true)]
		[C1Description("PrintInfo.UseGridColors", "Indicates whether the grid's color scheme is used when printing the grid.")]
		public bool UseGridColors
		{
			get
			{
				return m_useGridColors;
			}
			set
			{
				m_useGridColors = value;
			}
		}

		/// <summary>
		/// Sets/retrieves whether the page header is owner drawn.
		/// </summary>
		[DefaultValue(false)]
		[Localizable(true)]
		[C1Description("PrintInfo.OwnerDrawPageHeader", "Sets or retrieves whether the page header is owner-drawn.")]
		public bool OwnerDrawPageHeader
		{
			get
			{
				return m_ownerDrawPageHeader;
			}
			set
			{
				m_ownerDrawPageHeader = value;
			}
		}

		/// <summary>
		/// Sets/retrieves whether the page footer is owner drawn.
		/// </summary>
		[DefaultValue(false)]
		[Localizable(true)]
		[C1Description("PrintInfo.OwnerDrawPageFooter", "Sets or retrieves whether the page footer is owner-drawn.")]
		public bool OwnerDrawPageFooter
		{
			get
			{
				return m_ownerDrawPageFooter;
			}
			set
			{
				m_ownerDrawPageFooter = value;
			}
		}

		/// <summary>
		/// Style for printing page header.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("PrintInfo.PageHeaderStyle", "Style for printing page header.")]
		public Style PageHeaderStyle
		{
			get
			{
				return headerStyle;
			}
			set
			{
				headerStyle = value;
			}
		}

		/// <summary>
		/// Sets/retrieves a string to be printed at the top of each page.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Description("PrintInfo.PageHeader", "Sets or retrieves a string to be printed at the top of each page.")]
		public string PageHeader
		{
			get
			{
				return m_pageHeaderString;
			}
			set
			{
				m_pageHeaderString = value;
			}
		}

		/// <summary>
		/// Height of page header in Hundredths of an Inch.
		/// </summary>
		[DefaultValue(30)]
		[Localizable(true)]
		[C1Description("PrintInfo.PageHeaderHeight", "Height of page header in hundreds of an inch.")]
		public int PageHeaderHeight
		{
			get
			{
				return m_pageHeaderHeightHundredths;
			}
			set
			{
				m_pageHeaderHeightHundredths = value;
			}
		}

		/// <summary>
		/// Style for printing page footer.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("PrintInfo.PageFooterStyle", "Style for printing page footer.")]
		public Style PageFooterStyle
		{
			get
			{
				return footerStyle;
			}
			set
			{
				footerStyle = value;
			}
		}

		/// <summary>
		/// Height of page footer in hundredths of an inch.
		/// </summary>
		[DefaultValue(30)]
		[Localizable(true)]
		[C1Description("PrintInfo.PageFooterHeight", "Height of page footer in hundredths of an inch.")]
		public int PageFooterHeight
		{
			get
			{
				return m_pageFooterHeightHundredths;
			}
			set
			{
				m_pageFooterHeightHundredths = value;
			}
		}

		/// <summary>
		/// Sets/retrieves a string to be printed at the bottom of each page.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Description("PrintInfo.PageFooter", "Sets or retrieves a string to be printed at the bottom of each page.")]
		public string PageFooter
		{
			get
			{
				return m_pageFooterString;
			}
			set
			{
				m_pageFooterString = value;
			}
		}

		/// <summary>
		/// Determines whether column footers appear on each page.
		/// </summary>
		[DefaultValue(false)]
		[Localizable(true)]
		[C1Description("PrintInfo.RepeatColumnFooters", "Determines whether column footers should appear on each page.")]
		public bool RepeatColumnFooters
		{
			get
			{
				return m_repeatColumnFooters;
			}
			set
			{
				m_repeatColumnFooters = value;
			}
		}

		/// <summary>
		/// Determines whether the grid caption appears on the top of each page.
		/// </summary>
		[DefaultValue(false)]
		[Localizable(true)]
		[C1Description("PrintInfo.RepeatGridHeader", "Determines whether the grid caption should appear on each page.")]
		public bool RepeatGridHeader
		{
			get
			{
				return m_repeatGridHeader;
			}
			set
			{
				m_repeatGridHeader = value;
			}
		}

		/// <summary>
		/// Determines whether split captions appear on the top of each page.
		/// </summary>
		[DefaultValue(false)]
		[Localizable(true)]
		[C1Description("PrintInfo.RepeatSplitHeaders", "Determines whether split captions should appear on each page.")]
		public bool RepeatSplitHeaders
		{
			get
			{
				return m_repeatSplitHeaders;
			}
			set
			{
				m_repeatSplitHeaders = value;
			}
		}

		/// <summary>
		/// Determines whether horizontal splits are printed on the bottom of the page
		/// or if data is just as it appears on the screen.
		/// </summary>
		[DefaultValue(false)]
		[Localizable(true)]
		[C1Description("PrintInfo.PrintHorizontalSplits", "Controls the printing of horizontal splits when previewing and printing.")]
		public bool PrintHorizontalSplits
		{
			get
			{
				return m_printHorizSplits;
			}
			set
			{
				m_printHorizSplits = value;
			}
		}

		/// <summary>
		/// Determines whether column headers appear on each page.
		/// </summary>
		[DefaultValue(true)]
		[Localizable(true)]
		[C1Description("PrintInfo.RepeatColumnHeaders", "Determines whether column headers should appear on each page.")]
		public bool RepeatColumnHeaders
		{
			get
			{
				return m_repeatColumnHeaders;
			}
			set
			{
				m_repeatColumnHeaders = value;
			}
		}


		/// <summary>
		/// Indicates how empty space left on a printed 
		/// page is handled.
		/// </summary>
		[DefaultValue(FillEmptyEnum.ExtendAll)]
		[C1Description("PrintInfo.FillAreaWidth", "Indicates how empty space left on a printed page is handled.")]
		public FillEmptyEnum FillAreaWidth
		{
			get
			{
				return m_fillAreaWidth;
			}
			set
			{
				m_fillAreaWidth = value;
			}
		}

		/// <summary>
		/// Indicates how grid is broken into horizontal pages when it is too wide.
		/// </summary>
		[DefaultValue(PageBreaksEnum.FitIntoArea)]
		[C1Description("PrintInfo.PageBreak", "Indicates how grid is broken into horizontal pages when it is too wide.")]
		public PageBreaksEnum PageBreak
		{
			get
			{
				return m_pageBreak;
			}
			set
			{
				m_pageBreak = value;
			}
		}

		/// <summary>
		/// Specifies how word wrap in grid cells is determined when the grid is printed.
		/// </summary>
		[DefaultValue(WrapTextEnum.Wrap)]
		[C1Description("PrintInfo.WrapText", "Specifies how word wrap in grid cells is determined when the grid is printed.")]
		public WrapTextEnum WrapText
		{
			get
			{
				return m_wrapText;
			}
			set
			{
				m_wrapText = value;
				// Skipped during EndInit, so a VarRowHeight loaded from serialized settings is not
				// overwritten by the WrapText loaded beside it.
				if (!grid.InEndInit)
					SetVarRowHeight(value);
			}
		}

		/// <summary>
		/// Determines if the grid is printed if there are no rows.
		/// </summary>
		[DefaultValue(false)]
		[C1Description("PrintInfo.PrintEmptyGrid", "Indicates whether to print the grid if it has no data rows.")]
		public bool PrintEmptyGrid
		{
			get
			{
				return m_printEmptyGrid;
			}
			set
			{
				m_printEmptyGrid = value;
			}
		}


		/// <summary>
		/// Maximum row height in hundredths of an inch.
		/// </summary>
		[DefaultValue(30)]
		[Localizable(true)]
		[C1Description("PrintInfo.MaxRowHeight", "Maximum row height in hundredths of an inch.")]
		public int MaxRowHeight
		{
			get
			{
				return m_maxRowHeight;
			}
			set
			{
				m_maxRowHeight = value;
			}
		}


		/// <summary>
		/// Specifies how row height of the printed grid is determined.
		/// </summary>
		[DefaultValue(RowHeightEnum.StretchToFit)]
		[C1Description("PrintInfo.VarRowHeight", "Specifies how row height of the printed grid is determined.")]
		public RowHeightEnum VarRowHeight
		{
			get
			{
				return m_varRowHeight;
			}
			set
			{
				m_varRowHeight = value;
			}
		}


		/// <summary>
		/// Specifies how grid lines are rendered when the grid is printed.
		/// </summary>
		[DefaultValue(GridLinesEnum.Always)]
		[C1Description("PrintInfo.GridLines", "Specifies how grid lines are rendered.")]
		public GridLinesEnum GridLines
		{
			get
			{
				return m_gridLines;
			}
			set
			{
				m_gridLines = value;
			}
		}

		/// <summary>
		/// Whether to display the options dialog when printing
		/// </summary>
		[DefaultValue(false)]
		[Localizable(true)]
		[C1Description("PrintInfo.ShowOptionsDialog", "Specifies whether the options dialog is displayed when the grid is printed or exported.")]
		public bool ShowOptionsDialog
		{
			get
			{
				return m_showOptionsDialog;
			}
			set
			{
				m_showOptionsDialog = value;
			}
		}

		/// <summary>
		/// Whether to display the progress dialog when printing.
		/// </summary>
		[DefaultValue(true)]
		[Localizable(true)]
		[C1Description("PrintInfo.ShowProgressForm", "Specifies whether the progress dialog is displayed when the grid is printed or exported.")]
		public bool ShowProgressForm
		{
			get
			{
				return m_showProgressForm;
			}
			set
			{
				m_showProgressForm = value;
			}
		}

		/// <summary>
		/// Whether one form is printed per page in the form view.
		/// </summary>
		[DefaultValue(true)]
		[Localizable(true)]
		[C1Description("PrintInfo.OneFormPerPage", "Determines whether the grid in Form DataView is printed one record per page.")]
		public bool OneFormPerPage
		{
			get
			{
				return m_oneFormPerPage;
			}
			set
			{
				m_oneFormPerPage = value;
			}
		}

		/// <summary>
		/// Determines whether the current cell and row will be visible on the print preview.
		/// </summary>
		[DefaultValue(true)]
		[Localizable(true)]
		[C1Description("PrintInfo.ShowSelection", "Controls the visibility of selected cells for previewing and printing the grid.")]
		public bool ShowSelection
		{
			get
			{
				return m_showSelection;
			}
			set
			{
				m_showSelection = value;
			}
		}

		/// <summary>
		/// Sets/retrieves page settings to be used when printing.
		/// </summary>
		[C1Description("PrintInfo.PageSettings", "Page settings for printing.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public PageSettings PageSettings
		{
			get
			{
				return m_pageSettings;
			}
			set
			{
				m_pageSettings = value;
			}
		}

		public bool ShouldSerializePageSettings()
		{
			// Serialized only while page settings are present.
			return m_pageSettings != null;
		}

		/// <summary>
		/// Specific caption of the print progress form.
		/// </summary>
		[DefaultValue("")]
		[Localizable(true)]
		[C1Description("PrintInfo.ProgressCaption", "Specifies the caption of the print progress dialog.")]
		public string ProgressCaption
		{
			get
			{
				return m_progressFormCaption;
			}
			set
			{
				m_progressFormCaption = value;
			}
		}

		/// <summary>
		/// Class name of form used as the print options dialog.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(GaldaTiaPrintOptionsFormDropDownEditor), typeof(UITypeEditor))]
		[C1Description("PrintInfo.PrintOptionsFormClassName", "Specifies the class name of the form used as the print options dialog.")]
		public string PrintOptionsFormClassName
		{
			get
			{
				if (ShouldSerializePrintOptionsFormClassName())
					return this.m_printOptionsFormClassName;
				else
					return typeof(PrintOptionsForm).FullName;
			}
			set
			{
				this.m_printOptionsFormClassName = value;
			}
		}

		/// <summary>
		/// Wrap selects StretchToFit and NoWrap selects LikeGrid. LikeColumn leaves VarRowHeight as
		/// it is.
		/// </summary>
		private void SetVarRowHeight(WrapTextEnum value)
		{
			switch (value)
			{
				case WrapTextEnum.Wrap:
					this.VarRowHeight = RowHeightEnum.StretchToFit;
					break;
				case WrapTextEnum.NoWrap:
					this.VarRowHeight = RowHeightEnum.LikeGrid;
					break;
			}

		}

		protected bool ShouldSerializePrintOptionsFormClassName()
		{
			// An empty name or the default form's name counts as unset, so only a custom form
			// class name is serialized. The getter then returns the default name.
			return ((this.m_printOptionsFormClassName != null) && this.m_printOptionsFormClassName.Length > 0) && (this.m_printOptionsFormClassName != typeof(PrintOptionsForm).FullName);
		}

		protected void ResetPrintOptionsFormClassName()
		{
			// Resetting clears the name, so the getter falls back to the default options form.
			this.m_printOptionsFormClassName = string.Empty;
		}

		/// <summary>
		/// Class name of form used as the print preview form.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(GaldaTiaPreviewFormDropDownEditor), typeof(UITypeEditor))]
		[C1Description("PrintInfo.PreviewFormClassName", "Specifies the class name of the form used as the preview form.")]
		public string PreviewFormClassName
		{
			get
			{
				if (this.ShouldSerializePreviewFormClassName())
					return this.m_previewStringFormClassName;
				else
					return PrintForm.GetFormType().FullName;
			}
			set
			{
				this.m_previewStringFormClassName = value;
			}
		}

		protected bool ShouldSerializePreviewFormClassName()
		{
			// Same rule as the options form: a name equal to the default preview form's name is
			// not serialized.
			return ((this.m_previewStringFormClassName != null) && this.m_previewStringFormClassName.Length > 0) && (this.m_previewStringFormClassName != PrintForm.GetFormType().FullName);
		}

		protected void ResetPreviewFormClassName()
		{
			// Resetting clears the name, so the getter falls back to the default preview form.
			this.m_previewStringFormClassName = string.Empty;
		}

		#endregion

		#region PrintApi

		/// <summary>
		/// Shows the preview dialog allowing the user to 
		/// preview the print.
		/// </summary>
		public void PrintPreview()
		{
			if (this.DocumentState == false)
			{
				return;
			}

			PrintInfo.ActionFlags action = PrintInfo.ActionFlags.Preview;
			object exporter = null;
			string outputFileName = string.Empty;

			if (this.ShowOptionsDialog)
			{
				PrintInfo.ActionFlags flags = this.PromptUser(ref exporter, PrintInfo.ActionFlags.Preview, ref outputFileName);
				action = flags;
			}

			// A preview happens only when the action is exactly Preview, whether by default or as
			// chosen in the options dialog.
			if ((action == PrintInfo.ActionFlags.Preview) && this.ExportHelperLoaded())
			{
				// Collect the document
				C1PrintDocument doc = this.createExportOptions(outputFileName);
				if (doc != null)
				{
					// Preview:
					this.m_helper.Preview(doc);
				}
				this.CloseProgress();
			}
		}

		/// <summary>
		/// Print using the default printer.
		/// </summary>
		public void Print()
		{
			// Uses the printer settings held in PageSettings, which starts as a new default
			// PageSettings.
			Print(this.PageSettings.PrinterSettings);
		}

		/// <summary>
		/// Prints the grid to the given <paramref name="printerSettings"/>.
		/// </summary>
		/// <param name="printerSettings">A printer settings instance specifying the printer or printers used.</param>
		public void Print(PrinterSettings printerSettings)
		{
			if (this.DocumentState == false)
			{
				return;
			}

			PrintInfo.ActionFlags action = PrintInfo.ActionFlags.Print;
			object exporter = null;
			string outputFileName = string.Empty;

			if (this.ShowOptionsDialog)
			{
				PrintInfo.ActionFlags flags = this.PromptUser(ref exporter, PrintInfo.ActionFlags.Print, ref outputFileName);
				action = flags;
			}

			// A cancelled or changed dialog action ends the call without printing.
			if (action != PrintInfo.ActionFlags.Print)
			{
				return;
			}

			if (this.ExportHelperLoaded())
			{
				// Collect the document
				C1PrintDocument doc = this.createExportOptions(outputFileName);
				if (doc != null)
				{
					// Print:
					this.m_helper.Print(doc, printerSettings);
				}
				this.CloseProgress();
			}
		}

		/// <summary>
		/// Prints or Saves the document grid to the given stream.
		/// </summary>
		/// <param name="stream">The destination stream.</param>
		/// <param name="binaryFormat">
		/// If true, the document is serialized using an optimized binary format;
		/// If false, the document will be serialized as a compressed XML file.
		/// </param>
		public void Print(Stream stream, bool binaryFormat)
		{
			bool showProgress = this.ShowProgressForm;
			// No progress form is shown while saving to a stream.
			this.ShowProgressForm = false;

			try
			{
				SaveAs(stream, binaryFormat);
			}
			finally
			{
				// Rewound even if saving fails, so the caller can read the stream from the start.
				// ShowProgressForm is restored to its earlier value here as well.
				stream.Position = 0;
				this.ShowProgressForm = showProgress;
			}
		}

		/// <summary>
		/// Prints or Saves the document grid to the given stream.
		/// </summary>
		/// <param name="binaryFormat">
		/// If true, the document is serialized using an optimized binary format;
		/// If false, the document will be serialized as a compressed XML file.
		/// </param>
		/// <returns></returns>
		public Stream PrintToStream(bool binaryFormat)
		{
			Stream stream = new MemoryStream();
			Print(stream, binaryFormat);

			return stream;
		}


		/// <summary>
		/// Prints the grid to the given stream.
		/// </summary>
		/// <param name="stream">The stream containing the saved print info.</param>
		public void Print(Stream stream)
		{
			Print(stream, false);
		}


		/// <summary>
		/// Prints the grid to the given stream.
		/// </summary>
		/// <returns></returns>
		public Stream PrintToStream()
		{
			return PrintToStream(false);
		}

		/// <summary>
		/// Exports the grid to the specified file in C1D format. This method is the same as SaveAs(string outputFileName).
		/// </summary>
		/// <param name="outputFileName">The output file name.</param>
		/// <returns></returns>
		public bool SaveAsC1d(string outputFileName)
		{
			return SaveAs(outputFileName, binaryFormat: false);
		}

		/// <summary>
		/// Exports the grid to the specified file in C1D format.
		/// </summary>
		/// <param name="outputFileName">The output file name.</param>
		/// <param name="binaryFormat">If true, the document is serialized using an optimized binary format;</param>
		public bool SaveAs(string outputFileName, bool binaryFormat)
		{
			try
			{
				if (!this.DocumentState)
				{
					return false;
				}

				C1PrintDocument doc = this.createExportOptions(outputFileName);
				if (doc == null)
				{
					return false;
				}

				// Writes the document to the named file in the chosen format.
				doc.ListSerializationAttribute(outputFileName, binaryFormat ? BeldaTorFormatEnum.Binary : BeldaTorFormatEnum.Xml);
				return true;
			}
			finally
			{
				// The progress form is closed on every path, including early returns and
				// exceptions.
				CloseProgress();
			}
		}

		/// <summary>
		/// Exports the grid to the specified stream in C1D format.
		/// </summary>
		/// <param name="stream">The destination stream.</param>
		/// <returns></returns>
		public bool SaveAsC1d(Stream stream)
		{
			return SaveAs(stream, binaryFormat: false);
		}

		/// <summary>
		/// Exports the grid to the specified stream in C1D format.
		/// </summary>
		/// <param name="stream">The destination stream.</param>
		/// <param name="binaryFormat">
		/// If true, the document is serialized using an optimized binary format;
		/// If false, the document will be serialized as a compressed XML file.
		/// </param>
		public bool SaveAs(Stream stream, bool binaryFormat)
		{
			try
			{
				if (!this.DocumentState)
				{
					return false;
				}

				// No file name is passed in, so the xlsx format flag stays off.
				C1PrintDocument doc = this.createExportOptions();
				if (doc == null)
				{
					return false;
				}

				doc.SaveToStreamWithFormat(stream, binaryFormat ? BeldaTorFormatEnum.Binary : BeldaTorFormatEnum.Xml);
				return true;
			}
			finally
			{
				CloseProgress();
			}
		}
		#endregion

		internal string HeaderTextOrEmpty
		{
			get
			{
				// A PageHeader set to null is read here as an empty string.
				if (PageHeader == null)
					return "";

				return PageHeader;
			}
		}

		internal string FooterTextOrEmpty
		{
			get
			{
				// A PageFooter set to null is read here as an empty string.
				if (PageFooter == null)
					return "";

				return PageFooter;
			}
		}

		internal CultureInfo DisplayCulture
		{
			get
			{
				// Follows the grid's Language setting, or the default language when there is no
				// grid.
				if (grid != null)
					return LocalizationHelper.GetCulture(grid.Language);
				return LocalizationHelper.GetCulture(Util.Localization.Language.Default);
			}
		}
	}
}
