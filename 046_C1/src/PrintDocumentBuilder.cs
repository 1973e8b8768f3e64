/*
 * Builds a C1PrintDocument from a GaldaTia grid. The constructor works out the printable page size
 * and the glyph images; BuildDocument then fills a single RenderTable with captions, headings,
 * data rows and footers, laid out for the grid's DataView. Column geometry is collected once into
 * ColumnCell structs by BuildColumns, or by RenderMultipleLines for multi-line views. The per-view
 * Render methods walk the rows, measure heights and call CreateCellObject to turn each grid style
 * and value into render objects. When header text needs a row total, or columns merge or have
 * child levels, the rows are walked twice. The first pass only measures and marks repeated merged
 * cells with a zero span, ApplyMergeSpans turns those marks into row spans, and the second pass
 * renders. Shared state such as renderRow, currentCell, columns and mergeSpans lives in fields, so
 * Initialize, BuildColumns and ResetMergeSpans must run before any rendering.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using C1.TalreNex;
using C1.Win.GaldaTia;
using System.Data;
using C1.Win.GaldaTia.Localization;
using System.Drawing.Printing;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Style = C1.Win.GaldaTia.Style;
using AlignHorzEnum = C1.Win.GaldaTia.AlignHorzEnum;
using AlignVertEnum = C1.Win.GaldaTia.AlignVertEnum;

/// <summary>
/// Holds one grid, its print settings and the document under construction. It owns a screen
/// Graphics used for text measuring, which Dispose releases, and keeps all per-build state in
/// fields that BuildDocument and CreateChildTable reset at their start.
/// </summary>
internal class PrintDocumentBuilder : IDisposable
{
#region Fields --------------------------------------------------------------
	internal GaldaTia Grid;				// GaldaTia being printed.
	internal PrintInfo PrintOptions;		// PrintInfo used when printing.

	/// <summary>
	/// Created on the first BuildDocument call and cleared, not replaced, on later calls;
	/// CreateChildTable instead points it at the parent builder's document so the child table
	/// belongs to the same document.
	/// </summary>
	private C1PrintDocument document;		// output C1PrintDocument.
	/// <summary>
	/// CreatePageHeader and CreatePageFooter pass this as the owner of their text objects, so they
	/// see whichever cell was filled last before they run.
	/// </summary>
	private TableCell currentCell;			// Current rendering cell. Used as a style holder.
	/// <summary>
	/// ResetCounters sets it back to 0 at the start of the rendering pass, and every Render method
	/// advances it once for each table row it fills, in both passes.
	/// </summary>
	private int renderRow;					// Aux variable for incrementing Rows indices while rendering.
	/// <summary>
	/// Written through the RowsPrinted property, whose setter reports progress.
	/// </summary>
	private int rowsPrinted;				// Number of rows already printed.
	internal bool m_XlsxFMt;				// Set when the export goes to an Excel file.
	private bool isMultipleLines;			// Multiple lines (MultipleLines or MultipleLinesFixed) grid.
	private bool splitHeadersPrinted;		// Split headers have been printed.
	private bool gridHeaderPrinted;			// Grid header has been printed.
	/// <summary>
	/// Set by Initialize from Grid.GetRowIndexLimit; it is also the first dimension of mergeSpans
	/// and the row bound of the Normal, Form, Inverted and multi-line loops.
	/// </summary>
	private int rowCount;					// number of rows of the split to print if we are printing the active split,
											// or the maximum number of rows between all the splits if we are printing all the splits.
	private bool hasChildGrid;				// The first split shows child grids.
	/// <summary>
	/// Set by RenderNormal while it fills the first column of a row, and read by RenderChildGrid at
	/// the start of the next row, so the child table lands directly under that row.
	/// </summary>
	private bool printChildGrid;			// Child grid to be printed below the current row.
	/// <summary>
	/// Printable page height and width in document units: the paper size, swapped for landscape,
	/// less the margins. Both are computed once in the constructor.
	/// </summary>
	private int pageHeight;
	private int pageWidth;
	/// <summary>
	/// -1 keeps the grid's row heights, 0 grows rows to fit their text with no limit, and a
	/// positive value is the largest allowed row height. Initialize sets it from VarRowHeight.
	/// </summary>
	private int fixedRowHeight;				// Fixed row height
	/// <summary>
	/// Both are zeroed by Initialize and set again by BuildDocument, so GetHeadersHeight counts
	/// them only during a BuildDocument run and not in child tables.
	/// </summary>
	private int pageHeaderHeight;			// Page Header Height
	private int pageFooterHeight;			// Page Footer Height

	/// <summary>
	/// ColumnCell is a struct, so any code that changes an entry must store the changed copy back
	/// with columns[i] = ..., or the change is lost.
	/// </summary>
	private List<ColumnCell> columns;		// Columns being printed.

	/// <summary>
	/// Thirteen-pixel checkbox images drawn in CreateGlyphImages, plus the grid's expand and
	/// collapse glyphs. EnsureDictionaryImage stores them in the document dictionary under the key
	/// constants below.
	/// </summary>
	private Image checkedImage, uncheckedImage, expandedGlyph, collapsedGlyph;
	/// <summary>
	/// Rebuilt by Initialize with near alignment, plus the NoWrap flag when wrapping is off, so
	/// MeasureTextHeight measures text with the same wrapping that will be printed.
	/// </summary>
	private StringFormat stringFormat;
	private C1PrintProgress progress;

	private Graphics measureGraphics;		// Used in the first phase, where we calculate.
	private int gridIndex;					// main loop index; the grid index (0-based).
	/// <summary>
	/// Copied from currentRow after each pass; PrepareHeaderFooterText substitutes it for the \G
	/// token in headers and footers.
	/// </summary>
	private int totalRows;					// Current row reached in the first pass (in two passes printing)
	/// <summary>
	/// Number of splits walked by BuildColumns; it replaces the \S token in header and footer text.
	/// </summary>
	private int splitCount;					// Value of the split count token.
	/// <summary>
	/// Highest DataColumn.Level among the visible merged or levelled columns, recorded by
	/// HasMergedOrLevelColumns.
	/// </summary>
	private int maxLevel;					// Level counter.
	/// <summary>
	/// Vertical printer resolution, or the screen DPI when the grid's printer settings are not
	/// valid.
	/// </summary>
	private int printerDpi;
	private int screenDpi;
	/// <summary>
	/// Left, center and right parts of the header and footer text, split once by ParseHeaderFooter
	/// in the constructor.
	/// </summary>
	private string[] headerParts;
	private string[] footerParts;

	/// <summary>
	/// Header and footer tokens are two characters, a backslash and a letter. Replace is
	/// case-sensitive, so \p (page number) and \P (page count) stay distinct, and a doubled
	/// backslash escapes a token.
	/// </summary>
	private const string TabToken = "\\t";
	private const string PageNoToken = "\\p";
	private const string PageCountToken = "\\P";
	private const string PageXToken = "\\s";
	private const string PageXCountToken = "\\S";
	private const string PageYToken = "\\g";
	private const string PageYCountToken = "\\G";
	/// <summary>
	/// Appended to a percentage by CreateCellObject, so a width of 25 becomes the unit string
	/// "25%parent.width".
	/// </summary>
	private const string PercentParentWidth = "%parent.width";
	private const string ParentTopPercent = "0%parent.top";
	private const string EmptyText = "";
	/// <summary>
	/// Appended to column widths in document units when the table width is automatic, giving
	/// strings such as "250doc".
	/// </summary>
	private const string DocUnit = "doc";
	/// <summary>
	/// Names under which glyph and checkbox images are stored in the document dictionary.
	/// FormatCellValue also returns the two checkbox keys as cell text, and CreateCellObject
	/// recognises them there.
	/// </summary>
	private const string GroupOpenedKey = ".GroupOpened.";
	private const string GroupClosedKey = ".GroupClosed.";
	private const string UncheckedKey = ".Unchecked.";
	private const string CheckedKey = ".Checked.";

	/// <summary>
	/// A4 size in hundredths of an inch, used by GetDefaultPaperSize when no printer can supply a
	/// paper size.
	/// </summary>
	private const double A4PaperWidth = 826.7716535433073;
	private const double A4PaperHeight = 1169.2913385826773;

	/// <summary>
	/// Property ids passed to C1.TalreNex.Style.GetPropValue by ApplyStyle, to read the text color,
	/// back color and font the parent resolves.
	/// </summary>
	private const int ForeColorPropertyId = 29;
	private const int BackColorPropertyId = 47;
	private const int FontPropertyId = 27;

	// Merge spans, indexed by [row, column].
	private Array mergeSpans;

	// 2-pass printing support
	private bool suppressGroupText = false;
	private int passCount = 0;				// Counts how much passes we will have to do, 1 or 2
	private int currentPass = 0;			// The actual pass we are in

#endregion
#region Constructor --------------------------------------------------------
	/// <summary>
	/// Uses the grid's own PrintInfo; RenderChildGrid builds child grids through this constructor
	/// as well.
	/// </summary>
	public PrintDocumentBuilder(GaldaTia grid) : this(grid, grid.PrintInfo)
	{
	}

	/// <summary>
	/// Read by MarkPageHeaderRows to decide whether the heading row belongs to the repeated header
	/// range; RenderColumnHeaders sets it whenever it renders headings.
	/// </summary>
	bool columnHeadersPrinted = true;

	int currentRow = 1;					// Current rendering row when printing the whole grid. Not used in MultipleLines grid.
	int splitNumber = 1;				// Value of the split number token.
	bool isRendering = true;			// False while only estimating in the first of two passes.
	/// <summary>
	/// Records whether the build needed only one pass; it is set together with isRendering.
	/// </summary>
	bool singlePass = true;

	/// <summary>
	/// Factor applied to column widths by BuildColumns. It is below 1 when FitIntoArea shrinks wide
	/// columns to the page width, and it stays 1 otherwise.
	/// </summary>
	double widthScale = 1;

	/// <summary>
	/// Works out pageWidth and pageHeight. The paper size comes from the PrintInfo page settings
	/// when any installed printer is valid, otherwise from the A4 size of GetDefaultPaperSize.
	/// Width and height are swapped for landscape, and the margins are subtracted. All values are
	/// hundredths of an inch converted to document units.
	/// </summary>
	private PrintDocumentBuilder(GaldaTia grid, PrintInfo printInfo)
	{
		// A screen graphics object (window handle zero) used only to read the screen DPI and to
		// measure text; Dispose releases it.
		measureGraphics = Graphics.FromHwnd(IntPtr.Zero);
		Grid = grid;
		PrintOptions = printInfo;
		screenDpi = (int)measureGraphics.DpiX;

		if (Grid.PrintInfo.PageSettings.PrinterSettings.IsValid)
		{
			printerDpi = Grid.PrintInfo.PageSettings.PrinterResolution.Y;
		}
		else
		{
			printerDpi = screenDpi;
		}

		// Glyph images must exist before any rendering, and the header and footer parts are split
		// here, once, from the current PrintInfo text.
		CreateGlyphImages();
		ParseHeaderFooter();

		try
		{
			int paperwidth, paperheight;
			if (HasValidPrinter())
			{
				paperwidth = InHsToDocument(PrintOptions.PageSettings.PaperSize.Width);
				paperheight = InHsToDocument(PrintOptions.PageSettings.PaperSize.Height);
			}
			else
			{
				System.Drawing.Printing.PaperSize sz = GetDefaultPaperSize();
				paperwidth = InHsToDocument(sz.Width);
				paperheight = InHsToDocument(sz.Height);
			}

			// Paper sizes are read in portrait, so landscape swaps width and height before the
			// margins are taken off.
			if (PrintOptions.PageSettings.Landscape)
			{
				int temp = paperwidth;
				paperwidth = paperheight;
				paperheight = temp;
			}
			// Left plus right margin comes off the width and top plus bottom off the height, each
			// converted and rounded separately. Example: 850 by 1100 hundredths with 100 on every
			// side leaves 650 by 900 hundredths' worth of document units.
			paperwidth = paperwidth - (int)InHsToDocument(PrintOptions.PageSettings.Margins.Left + PrintOptions.PageSettings.Margins.Right);
			paperheight = paperheight - (int)InHsToDocument(PrintOptions.PageSettings.Margins.Top + PrintOptions.PageSettings.Margins.Bottom);
			pageWidth = paperwidth;
			pageHeight = paperheight;
		}
		catch
		{
			// Reached when reading the page settings throws. The size falls back to A4 and, if the
			// margins cannot be read either, to a new Margins object; this path does no landscape
			// swap.
			System.Drawing.Printing.PaperSize sz = GetDefaultPaperSize();
			// Default margins stand in when the margins cannot be read either.
			System.Drawing.Printing.Margins m;
			try
			{
				m = PrintOptions.PageSettings.Margins;
			}
			catch
			{
				m = new Margins();
			}
			pageWidth = (int)InHsToDocument(sz.Width - m.Left - m.Right);
			pageHeight = (int)InHsToDocument(sz.Height - m.Top - m.Bottom);
		}
	}

	/// <summary>
	/// Runs Dispose from the finalizer, so the measuring Graphics is also released when Dispose was
	/// never called.
	/// </summary>
	~PrintDocumentBuilder()
	{
		Dispose();
	}

	/// <summary>
	/// Disposing the Graphics and nulling the field makes any further call do nothing.
	/// </summary>
	public void Dispose()
	{
		if (measureGraphics != null)
		{
			measureGraphics.Dispose();
			measureGraphics = null;
		}
	}
#endregion

#region Main methods --------------------------------------------------------
	/// <summary>
	/// Resets all variables that will be used in the preprocessing stage (render or not render)
	/// </summary>
	public void Reset()
	{
		// Reset only reruns Initialize. It does not clear the document, and like any Initialize
		// call it zeroes the page header and footer heights.
		Initialize();
	}

	/// <summary>
	/// Prints the C1.Win.GaldaTia component.
	/// </summary>
	public C1PrintDocument BuildDocument(C1PrintProgress printProgress, int maxColumns = 2147483647, int maxRows = 2147483647)
	{
		progress = printProgress; 
		// Initialize clears the columns and zeroes the page header and footer heights, so the
		// heights have to be read after it, as the next lines do.
		Initialize();

		pageHeaderHeight = InHsToDocument(PrintOptions.PageHeaderHeight);
		pageFooterHeight = InHsToDocument(PrintOptions.PageFooterHeight);

		// Computed here because PrepareHeaderFooterText reads it when headers are created, before
		// RenderMultipleLines sets the flag again.
		isMultipleLines = Grid.DataView == DataViewEnum.MultipleLines || Grid.DataView == DataViewEnum.MultipleLinesFixed;

        // When two passes are needed, the first runs with isRendering false. In that pass the
        // Render methods only measure rows and mark merges, and they fill no cells.
        isRendering = !NeedsTwoPasses();
        singlePass = isRendering;

		// All views render from the first split, so it is made active before any measuring reads
		// Grid.viewManager.ActiveView.
		Grid.viewManager.SetActiveView((Split)Grid.Splits[0]);

		// Loading the document's initial values
		if (document == null)
		{
			// The document is created once per builder and then reused; later builds clear its
			// contents instead of creating a new one.
			document = new C1PrintDocument();

			if (PrintOptions.MeasurementDevice == PrintInfo.MeasurementDeviceEnum.Printer)
			{
				document.MeasurementDevice = MeasurementDeviceEnum.Printer;
			}
			else
			{
				document.MeasurementDevice = MeasurementDeviceEnum.Screen;
			}

			document.PrinterName = PrintOptions.MeasurementPrinterName;

			// ReplacePageTokens rewrites page tokens into tag names wrapped in these markers. For
			// example, \p becomes @@@[PageNo]@@@, so the document can fill in page values.
			document.TagOpenParen = "@@@[";
			document.TagCloseParen = "]@@@";
		}
		else
		{
			document.ClearDocument();
		}

		// settings
		document.PageLayout.PageSettings = new C1PageSettings();
		// ApplyPageSettings copies the printer's settings when a valid printer exists; otherwise
		// it builds an A4 page with the configured margins and orientation.
		ApplyPageSettings(document.PageLayout.PageSettings, PrintOptions.PageSettings);

		// Create the RenderTable
		RenderTable table = CreateRenderTable();
		table.Clip = false;

		// Build the columns to print
		BuildColumns(table);
        // Reset the merge spans.
        ResetMergeSpans();

		// Columns are built before ResetMergeSpans, which sizes the span array from columns.Count.
		// The build then runs one pass when it renders directly, or a measuring pass followed by a
		// rendering pass.
		int passes = isRendering ? 1 : 2;

		SetPassCount(passes);

		for (int pass = 1; pass <= passes; pass++)
		{
			SetCurrentPass(pass);

			// Only the rendering pass resets the counters, turns the zero-span marks from the
			// measuring pass into row spans, and creates the page header and footer. Creating them
			// here lets PrepareHeaderFooterText use the totalRows value from the first pass.
			if (isRendering)
			{
				ResetCounters();

				// Example of a merged column with values A, A, A, B: the measuring pass leaves
				// spans 1, 0, 0, 1, and this call turns them into 3, 0, 0, 1, so the first A spans
				// three rows.
				ApplyMergeSpans(0, rowCount - 1); // Computes the row spans of the merged cells.

				document.DefaultUnit = UnitTypeEnum.Document;

				//  multiple header support
				if (PrintOptions.HeaderTextOrEmpty != "" || PrintOptions.OwnerDrawPageHeader)
				{
					document.PageLayout.Header = CreatePageHeader();
				}

				//  multiple footer support
				if (PrintOptions.FooterTextOrEmpty != "" || PrintOptions.OwnerDrawPageFooter)
				{
					document.PageLayout.Footer = CreatePageFooter();
				}
			}

			// Both passes go through the same view renderer; the measuring pass differs only
			// through isRendering.
			switch (Grid.DataView)
			{
				case DataViewEnum.Inverted:
				case DataViewEnum.Form:
				case DataViewEnum.GroupBy:
				case DataViewEnum.Hierarchical:
				case DataViewEnum.Normal:
					RenderView(table);
					break;
				case DataViewEnum.MultipleLines:
				case DataViewEnum.MultipleLinesFixed:
					isMultipleLines = true;
					RenderMultipleLines(table);
					break;
			} // switch (Grid.DataView)

			// After the first pass, isRendering becomes true, so the loop's second iteration
			// renders and the final state is always rendering.
			totalRows = currentRow;
			isRendering = true;
		}

		// warn about too many rows/cols for the selected format
		if ((table.Cols.Count > maxColumns || table.Rows.Count > maxRows))
		{
			string msg = "";
			if ((table.Cols.Count > maxColumns && table.Rows.Count > maxRows)) 
			{
				msg = "The document contains more rows and columns than supported in the selected format. \n\nAdditional rows and columns were not saved.";
			}
			else if((table.Cols.Count > maxColumns))
			{
				msg = "The document contains more columns than supported in the selected format. \n\nAdditional columns were not saved.";
			}
			else if((table.Rows.Count > maxRows))
			{
				msg = "The document contains more rows than supported in the selected format. \n\nAdditional rows were not saved.";
			}
			if ((table.Cols.Count > maxColumns))
			{
				// Delete(start, count) removes everything from index maxColumns on; for example,
				// 300 columns with a limit of 256 loses the last 44.
				table.Cols.Delete(maxColumns, (table.Cols.Count - maxColumns));
			}
			if ((table.Rows.Count > maxRows))
			{
				table.Rows.Delete(maxRows, (table.Rows.Count - maxRows));
			}

			MessageBox.Show(Grid, msg, "Warning", MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
		}

		// The finished table is added to the body last, after any trimming.
		document.Body.Children.Add(table);

		return document;
	}

	/// <summary>
	/// Rewrites the six page tokens into tag names between the document's tag markers. With the
	/// markers set by BuildDocument, "Page \p of \P" becomes "Page @@@[PageNo]@@@ of
	/// @@@[PageCount]@@@". Escaped tokens (written with an extra backslash) come out as the plain
	/// token text, because restoreEscaped is true.
	/// </summary>
	public static string ReplacePageTokens(C1PrintDocument doc, string text)
	{
		string open = doc.TagOpenParen;
		string close = doc.TagCloseParen;

		text = ReplaceToken(text, PageNoToken, string.Format("{0}PageNo{1}", open, close), true);
		text = ReplaceToken(text, PageCountToken, string.Format("{0}PageCount{1}", open, close), true);
		text = ReplaceToken(text, PageXToken, string.Format("{0}PageX{1}", open, close), true);
		text = ReplaceToken(text, PageXCountToken, string.Format("{0}PageXCount{1}", open, close), true);
		text = ReplaceToken(text, PageYToken, string.Format("{0}PageY{1}", open, close), true);
		text = ReplaceToken(text, PageYCountToken, string.Format("{0}PageYCount{1}", open, close), true);

		return text;
	} // string ReplacePageTokens(C1PrintDocument, string)

	/// <summary>
	/// Replaces every unescaped occurrence of token with replacement. Escaped occurrences
	/// (backslash plus token) are first swapped for a placeholder and then put back. Example: with
	/// token \p and replacement 5, "\p and \\p" becomes "5 and \p" when restoreEscaped is true, and
	/// "5 and \\p" when it is false.
	/// </summary>
	private static string ReplaceToken(string text, string token, string replacement, bool restoreEscaped = false)
	{
		// The placeholder gets extra leading @ signs until the text no longer contains it, so it
		// cannot collide with the user's own text.
		string placeholder = @"@noreplace"; 
		string escaped = @"\" + token;
		// replace repeated
		while (text.Contains(placeholder))
		{
			placeholder = '@' + placeholder;
		}

		// Escaped occurrences are hidden first, so the plain Replace below does not touch them.
		string result = text.Replace(escaped, placeholder);
		result = result.Replace(token, replacement);

		// True yields the bare token as literal output. False keeps the escape, so a later
		// ReplaceToken or ReplacePageTokens call still skips it; this is why
		// PrepareHeaderFooterText uses false.
		if (restoreEscaped)
		{
			result = result.Replace(placeholder, token);
		}
		else
		{
			result = result.Replace(placeholder, escaped);
		}

		return result;
	} // string ReplaceToken(string, string, string)

	/// <summary>
	/// Splits the text into its left, center and right parts at the \t tokens.
	/// </summary>
	internal static string[] SplitHeaderFooter(string text)
	{
		// Missing parts stay empty strings and are never null, which CreatePageHeader and
		// CreatePageFooter compare against "".
		string[] results = new string[3] { "", "", "" };

		string replace = @"@noreplace";
		string tab = @"\" + TabToken;
		// replace repeated
		while (text.Contains(replace))
		{
			replace = '@' + replace;
		}

		// Escaped tabs are hidden so they do not split the text; they are restored in their
		// escaped form at the end.
		text = text.Replace(tab, replace);

		int first, second;

		// Example: "A\tB" gives left A, center B and an empty right part. "\tB\tC" gives an empty
		// left part, center B and right C. Anything after a third \t stays inside the right part.
		first = text.IndexOf(TabToken);

		if (first >= 0)
		{
			if (first > 0)
			{
				results[0] = text.Substring(0, first);
			}

			text = text.Substring(first + TabToken.Length);

			second = text.IndexOf(TabToken);

			if (second >= 0)
			{
				if (second > 0)
				{
					results[1] = text.Substring(0, second);
				}
				results[2] = text.Substring(second + TabToken.Length);
			}
			else
			{
				results[1] = text;
			}
		}
		else
		{
			results[0] = text;
		}

		for (int i = 0; i < results.Length; i++)
		{
			results[i] = results[i].Replace(replace, tab);
		}

		return results;
	} // string[] SplitHeaderFooter(string)

	/// <summary>
	/// When true, RenderGroupRow leaves its separate glyph image empty and passes the expand glyph
	/// key to the group text object instead.
	/// </summary>
	internal bool SuppressGroupText
	{
		get
		{
			return suppressGroupText;
		}
		set
		{
			suppressGroupText = value;
		}
	}

	/// <summary>
	/// Each assignment of a multiple of 200, including 0, reports progress. The message shows the
	/// next row number out of RowsToPrint and, in two-pass builds, which pass is running. For
	/// example, RowsPrinted = 400 reports row 401.
	/// </summary>
	int RowsPrinted
	{
		get
		{
			return rowsPrinted;
		}
		set
		{
			rowsPrinted = value;

			if (PrintOptions != null && (rowsPrinted % 200) == 0)
			{
				string pass = "";
				if (passCount > 1)
				{
					pass = " " + string.Format(Strings.Pass, currentPass, passCount);
				}

				PrintOptions.UpdateProgress(string.Format(Strings.ProcessingRowOf, RowsPrinted + 1, RowsToPrint) + pass);
			}
		}
	} // int RowsPrinted

	/// <summary>
	/// Sets the number of rendering passes.
	/// </summary>
	private void SetPassCount(int count)
	{
		passCount = count;
	}

	/// <summary>
	/// Number of the rendering pass.
	/// </summary>
	private void SetCurrentPass(int pass)
	{
		currentPass = pass;
	}

	// Rows in the active split, or the maximum rows between all splits if printing all splits.
	int RowsToPrint
	{
		get
		{
			return rowCount;
		}
	}

	/// <summary>
	/// Creates PrinterSettings for each installed printer and returns true at the first valid one.
	/// It returns false when no printer is installed or none is valid.
	/// </summary>
	private bool HasValidPrinter()
	{
		foreach (string name in PrinterSettings.InstalledPrinters)
		{
			PrinterSettings settings = new PrinterSettings();
			settings.PrinterName = name;

			if (settings.IsValid)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Copies the source page settings when they and at least one installed printer are valid.
	/// Otherwise it builds the page from the A4 default size, with the source's margins and
	/// orientation where they can still be read.
	/// </summary>
	private void ApplyPageSettings(C1PageSettings target, PageSettings source)
	{
		if (source != null &&
			source.PrinterSettings.IsValid &&
			HasValidPrinter())
		{
			target.AssignFrom(source);
			return;
		}

		// Without a usable printer, the page size comes from GetDefaultPaperSize rather than from
		// the printer's paper size.
		target.UsePrinterPaperSize = false;
		System.Drawing.Printing.PaperSize paper = GetDefaultPaperSize();

		System.Drawing.Printing.Margins margins;
		bool landscape;

		// Reading Margins or Landscape can throw InvalidPrinterException. Each falls back on its
		// own, to a new Margins object or to portrait.
		if (source != null)
		{
			try
			{
				margins = source.Margins;
			}
			catch (InvalidPrinterException)
			{
				margins = new Margins();
			}

			try
			{
				landscape = source.Landscape;
			}
			catch (InvalidPrinterException)
			{
				landscape = false;
			}
		}
		else
		{
			margins = new Margins();
			landscape = false;
		}

		// Custom or unknown paper gets an explicit width, height and margins in hundredths of an
		// inch. Width and height are swapped here for landscape, because this path sets no
		// Landscape flag.
		if (paper.Kind == PaperKind.Custom ||
			C1PageSettings.IsPaperKindKnown(paper.Kind) == false)
		{
			target.PaperKind = System.Drawing.Printing.PaperKind.Custom;
			target.LeftMargin = new Unit(margins.Left, UnitTypeEnum.InHs);
			target.TopMargin = new Unit(margins.Top, UnitTypeEnum.InHs);
			target.RightMargin = new Unit(margins.Right, UnitTypeEnum.InHs);
			target.BottomMargin = new Unit(margins.Bottom, UnitTypeEnum.InHs);

			if (landscape)
			{
				target.Height = new Unit(paper.Width, UnitTypeEnum.InHs);
				target.Width = new Unit(paper.Height, UnitTypeEnum.InHs);
			}
			else
			{
				target.Width = new Unit(paper.Width, UnitTypeEnum.InHs);
				target.Height = new Unit(paper.Height, UnitTypeEnum.InHs);
			}

			return;
		}
		else
		{
			target.Landscape = landscape;
			target.PaperKind = paper.Kind;
		}

		// Known paper kinds keep the target's own unit, so the margins are converted from
		// hundredths of an inch into that unit.
		UnitTypeEnum units = target.Width.Units;

		target.LeftMargin = new Unit(ConversionHelpers.ConvertUnits(margins.Left, UnitTypeEnum.InHs, units, 0f, 0f), units);
		target.TopMargin = new Unit(ConversionHelpers.ConvertUnits(margins.Top, UnitTypeEnum.InHs, units, 0f, 0f), units);
		target.RightMargin = new Unit(ConversionHelpers.ConvertUnits(margins.Right, UnitTypeEnum.InHs, units, 0f, 0f), units);
		target.BottomMargin = new Unit(ConversionHelpers.ConvertUnits(margins.Bottom, UnitTypeEnum.InHs, units, 0f, 0f), units);
	}

	/// <summary>
	/// Returns an A4 paper size in hundredths of an inch, with the constants rounded to 827 by
	/// 1169.
	/// </summary>
	System.Drawing.Printing.PaperSize GetDefaultPaperSize()
	{
		//Create a paper size that simulates A4 paper.
		return new PaperSize("A4", (int)Math.Round(A4PaperWidth), (int)Math.Round(A4PaperHeight));
	}

	/// <summary>
	/// Clears the per-build state shared by BuildDocument and CreateChildTable: the column list,
	/// the measuring format, the row count, the row-height mode and the header and footer heights.
	/// Both callers run it before building columns.
	/// </summary>
	private void Initialize()
	{
		if (columns == null)
		{
			columns = new List<ColumnCell>();
		}
		else
		{
			columns.Clear();
		}

		stringFormat = new StringFormat();
		stringFormat.Alignment = StringAlignment.Near;
		stringFormat.LineAlignment = StringAlignment.Near;
		if (PrintOptions.WrapText == PrintInfo.WrapTextEnum.NoWrap)
		{
			stringFormat.FormatFlags = stringFormat.FormatFlags | StringFormatFlags.NoWrap;
		}

		// rowCount sizes mergeSpans and bounds the row loops of most views.
		rowCount = Grid.GetRowIndexLimit();

		// Runs before the switch, so StretchToMax never gets a limit of 0, which fixedRowHeight
		// would read as grow-to-fit.
		EnsureMaxRowHeight();
		ResetCounters();

		// Example: StretchToMax with MaxRowHeight 30 converts 30 hundredths of an inch to document
		// units, and taller rows are cut down to that height in the Render methods.
		switch (PrintOptions.VarRowHeight)
		{
			case PrintInfo.RowHeightEnum.LikeGrid:
				fixedRowHeight = -1;
				break;
			case PrintInfo.RowHeightEnum.StretchToMax:
				fixedRowHeight = InHsToDocument(PrintOptions.MaxRowHeight);
				break;
			case PrintInfo.RowHeightEnum.StretchToFit:
				fixedRowHeight = 0;
				break;
		}

		// Zeroed so that earlier heights do not carry over; BuildDocument sets the real values
		// after calling this.
		pageHeaderHeight = 0;
		pageFooterHeight = 0;
	}

	/// <summary>
	/// Counters read by PrepareHeaderFooterText and the renderers. Setting renderRow to 0 makes the
	/// rendering pass fill table rows from the top.
	/// </summary>
	private void ResetCounters()
	{
		gridIndex = 0;
		currentRow = 1;
		splitNumber = 1;
		renderRow = 0;
	}

	/// <summary>
	/// Returns a point-based copy of a font that uses another unit, the font itself when it is
	/// already in points, and null for null. Only the family and size carry over, so a converted
	/// font loses its style.
	/// </summary>
	private Font GetFont(Font f)
	{
		if (f != null)
		{
			if (f.Unit != GraphicsUnit.Point)
			{
				return new Font(f.FontFamily.Name, f.SizeInPoints, GraphicsUnit.Point);
			}
			else
			{
				return f;
			}
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// True for ClipInArea printing of Normal, GroupBy or Hierarchical views without repeated
	/// column footers, and always true for the two multi-line views.
	/// </summary>
	private bool IsSingleTableLayout()
	{
		return (PrintOptions.PageBreak == PrintInfo.PageBreaksEnum.ClipInArea &&
				(Grid.DataView == DataViewEnum.Normal || Grid.DataView == DataViewEnum.GroupBy || Grid.DataView == DataViewEnum.Hierarchical) &&
					PrintOptions.RepeatColumnFooters == false) ||
				Grid.DataView == DataViewEnum.MultipleLines ||
				Grid.DataView == DataViewEnum.MultipleLinesFixed;
	}

	/// <summary>
	/// Header and footer text is split once, at construction time, from the PrintInfo text as it is
	/// then.
	/// </summary>
	private void ParseHeaderFooter()
	{
		headerParts = SplitHeaderFooter(PrintOptions.HeaderTextOrEmpty);
		footerParts = SplitHeaderFooter(PrintOptions.FooterTextOrEmpty);
	}

	/// <summary>
	/// Draws flat 13 by 13 checkbox images, checked and unchecked, with ControlPaint, and takes the
	/// expand and collapse glyphs from the grid's Glyphs collection.
	/// </summary>
	void CreateGlyphImages()
	{
		Rectangle bounds = new Rectangle(0, 0, 13, 13);
		checkedImage = new Bitmap(13, 13);
		using (Graphics graphics = Graphics.FromImage(checkedImage))
		{
			ControlPaint.DrawCheckBox(graphics, bounds, ButtonState.Checked | ButtonState.Flat);
		}

		uncheckedImage = new Bitmap(13, 13);
		using (Graphics graphics = Graphics.FromImage(uncheckedImage))
		{
			ControlPaint.DrawCheckBox(graphics, bounds, ButtonState.Flat);
		}

		collapsedGlyph = new Bitmap(13, 13);
		collapsedGlyph = (Bitmap)Grid.Glyphs[GlyphType.Collapsed];

		expandedGlyph = new Bitmap(13, 13);
		expandedGlyph = (Bitmap)Grid.Glyphs[GlyphType.Expanded];
	}

	/// <summary>
	/// Adds the image for one of the four keys to the document dictionary only if no entry with
	/// that name exists yet, so repeated calls and reused documents store it once. Any other key is
	/// ignored.
	/// </summary>
	private void EnsureDictionaryImage(string key)
	{
		if (document.Dictionary.IndexOfName(key) == -1)
		{
			switch (key)
			{
				case CheckedKey:
					document.Dictionary.Add(new DictionaryImage(CheckedKey, checkedImage));
					break;
				case UncheckedKey:
					document.Dictionary.Add(new DictionaryImage(UncheckedKey, uncheckedImage));
					break;
				case GroupOpenedKey:
					document.Dictionary.Add(new DictionaryImage(GroupOpenedKey, collapsedGlyph));
					break;
				case GroupClosedKey:
					document.Dictionary.Add(new DictionaryImage(GroupClosedKey, expandedGlyph));
					break;
			}
		}
	}

	/// <summary>
	/// Prepares the properties of the RenderTable that will render the grid.
	/// </summary>
	private RenderTable CreateRenderTable()
	{
		RenderTable table = new RenderTable(document);

		// Normal, GroupBy and Hierarchical tables fill the page width when clipping. Otherwise
		// they size to their columns, may split horizontally across pages, and stretch columns as
		// FillAreaWidth asks. Form and multi-line tables always fill the width; Inverted tables
		// grow sideways, one column per record.
		switch (Grid.DataView)
		{
			case DataViewEnum.Normal:
			case DataViewEnum.GroupBy:
			case DataViewEnum.Hierarchical:
				if (PrintOptions.PageBreak == PrintInfo.PageBreaksEnum.ClipInArea)
				{
					table.Width = new Unit("100%parent");
				}
				else
				{
					table.Width = Unit.Auto;
					table.SplitHorzBehavior = SplitBehaviorEnum.SplitIfNeeded;

					switch (PrintOptions.FillAreaWidth)
					{
						case PrintInfo.FillEmptyEnum.ExtendAll:
							table.StretchColumns = StretchTableEnum.AllVectors;
							break;
						case PrintInfo.FillEmptyEnum.ExtendLast:
							table.StretchColumns = StretchTableEnum.LastVectorOnPage;
							break;
					}
				}
				break;
			case DataViewEnum.Form:
			case DataViewEnum.MultipleLines:
			case DataViewEnum.MultipleLinesFixed:
				table.Width = new Unit("100%parent");
				break;
			case DataViewEnum.Inverted:
				table.Width = Unit.Auto;
				table.SplitHorzBehavior = SplitBehaviorEnum.SplitIfNeeded;
				break;
		}

		// Inverted tables get no table-wide font, so their fonts come only from each cell's style.
		if (Grid.DataView != DataViewEnum.Inverted)
		{
			table.Style.Font = GetFont(Grid.Style.Font);
		}

		table.Style.GridLines.All = PrintOptions.GridLines == PrintInfo.GridLinesEnum.None ? LineDef.Empty : LineDef.Default;
		// Five document units of padding for every cell, unless ApplyStyle overrides a side from
		// the grid style's padding.
		table.CellStyle.Padding.All = new Unit("5doc");

		// LikeColumn leaves wrapping unset at table level; CreateCellObject then sets it for each
		// text from that column's style.
		switch (PrintOptions.WrapText)
		{
			case PrintInfo.WrapTextEnum.NoWrap:
				table.Style.WordWrap = false;
				break;
			case PrintInfo.WrapTextEnum.Wrap:
				table.Style.WordWrap = true;
				break;
			case PrintInfo.WrapTextEnum.LikeColumn:
				break;
		}

		table.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Left;
		table.Style.TextAlignVert = C1.TalreNex.AlignVertEnum.Top;

		if (PrintOptions.UseGridColors)
		{
			table.Style.TextColor = Grid.Style.ForeColor;
			table.Style.BackColor = Grid.Style.BackColor;
		}

		return table;
	}

	/// <summary>
	/// Gives StretchToMax a limit of 30 hundredths of an inch when none is set, and writes that
	/// value back into PrintOptions.
	/// </summary>
	private void EnsureMaxRowHeight()
	{
		if (PrintOptions.VarRowHeight == PrintInfo.RowHeightEnum.StretchToMax && PrintOptions.MaxRowHeight == 0)
		{
			PrintOptions.MaxRowHeight = 30;
		}
	}

	/// <summary>
	/// Calculates the height of the Header + Headings + Groups.
	/// </summary>
	private int GetHeadersHeight()
	{
		// Starts from the page header and footer heights and adds the caption and heading heights
		// of the active view, converted from pixels. Views not listed, such as Hierarchical, add
		// nothing. MeasureRowHeight uses the result to keep a row shorter than the space left on a
		// page.
		int height = pageHeaderHeight + pageFooterHeight;

		switch (Grid.DataView)
		{
			case DataViewEnum.Normal:
				height = height + PixelsToDocument(Grid.CaptionHeight + Grid.viewManager.ActiveView.CaptionHeight3 + Grid.viewManager.ActiveView.CellHeight + Grid.viewManager.ActiveView.CaptionHeight2);
				break;
			case DataViewEnum.Inverted:
                SplitView ivw = (SplitView)Grid.viewManager.ActiveView;
				height = height + PixelsToDocument(Grid.CaptionHeight + ivw.GetRowBounds(0).Height);
				break;
			case DataViewEnum.Form:
				ColumnHeaderView frmw = (ColumnHeaderView)Grid.viewManager.ActiveView;
				height = height + PixelsToDocument(Grid.CaptionHeight + frmw.GetRowBounds(0).Height);
				break;
			case DataViewEnum.MultipleLines:
				MultiRowSplit mlw = (MultiRowSplit)Grid.viewManager.ActiveView;
				height = height + PixelsToDocument(Grid.CaptionHeight);
				break;
			case DataViewEnum.GroupBy:
				GroupByView grpw = (GroupByView)Grid.viewManager.ActiveView;
				height = height + PixelsToDocument(Grid.CaptionHeight + Grid.viewManager.ActiveView.CaptionHeight3 + Grid.viewManager.ActiveView.CellHeight + grpw.GroupPanelRect.Height);
				break;
		}

		return height;
	}

	/// <summary>
	/// Converts the width from document units to pixels, then measures wrapped text with the shared
	/// StringFormat on the screen graphics. It returns the height in pixels plus 2; the zero layout
	/// height leaves the height unbounded.
	/// </summary>
	private int MeasureTextHeight(string text, Font font, int width)
	{
		SizeF layout = new SizeF(DocumentToPixels(width), 0);
		return (int)measureGraphics.MeasureString(text, font, layout, stringFormat).Height + 2;
	}

	/// <summary>
	/// Returns the measured width in pixels, plus half the font size in points as slack.
	/// </summary>
	private int MeasureTextWidth(string text, Font font, int width)
	{
		SizeF layout = new SizeF(DocumentToPixels(width), 0);
		return (int)(measureGraphics.MeasureString(text, font, layout, stringFormat).Width + font.SizeInPoints / 2);
	}

	/// <summary>
	/// Converts the cell value into the text or image to be printed.
	/// </summary>
	internal void FormatCellValue(C1DisplayColumn column, ref string text, ref Style style)
	{
		// Works on the grid's string value: the value is translated through ValueItems when
		// Translate is on, and then mapped according to the column's presentation.
		PresentationEnum presentation = column.DataColumn.ValueItems.Presentation;
		object value = null;

        if (column.DataColumn.ValueItems.Translate)
        {
            ValueItem item = column.DataColumn.ValueItems.TranslateValue(text);
            if (item != null)
            {
                value = item.DisplayValue;
            }
            else
            {
                value = text;
            }
        }
        else
        {
            value = text;
        }

		// Checkboxes print as the dictionary image keys when PrintCheckbox is set, and as "1" or
		// "0" otherwise. The test uses the lower-cased text, so "True" is checked as "true".
		if (presentation == PresentationEnum.CheckBox)
		{
			if (value is string)
			{
				text = ((string)value).ToLower();
			}
			else
			{
				text = text.ToLower();
			}

			if (ValueItems.IsTrueValue(text) == false)
			{
				text = PrintOptions.PrintCheckbox ? UncheckedKey : "0";
			}
			else
			{
				text = PrintOptions.PrintCheckbox ? CheckedKey : "1";
			}
		}

		else if (presentation == PresentationEnum.RadioButton)
		{
            // nothing to do.
		}

		else if (value is Image)
		{
			// A translated picture becomes the style's foreground image. Without AnnotatePicture,
			// the text is dropped and only the picture prints.
			style.ForegroundImage = (Image)value;

			if (column.DataColumn.ValueItems.AnnotatePicture == false)
			{
				text = EmptyText;
				style.ForeGroundPicturePosition = ForeGroundPicturePositionEnum.PictureOnly;
			}
		}

		else if (value is string)
		{
			text = (string)value;
		}
	} // void FormatCellValue(C1DisplayColumn, string, Style)

	/// <summary>
	/// Returns the index just past the run of columns that share the GroupKey of the column at
	/// start, or -1 when there are no columns. Example: GroupKeys 0, 0, 1 and start 0 give 2.
	/// </summary>
	private int FindGroupEnd(int start)
	{
		if (columns.Count == 0)
		{
			return -1;
		}

		int end = start;
		while (end < columns.Count && columns[end].GroupKey == columns[start].GroupKey)
		{
			end++;
		}

		return end;
	}

	/// <summary>
	/// Replaces the split and row tokens with numbers.
	/// Adds the chars '#p$' at the beginning of the
	/// formatted text.
	/// </summary>
	private string PrepareHeaderFooterText(string text)
	{
		// checks if there are tokens to replace.
		if (text.Length == 0)
		{
			return text;
		}

		// replace.
		string result = text;
		// Multi-line views print as a single table, so the split tokens become 1 and the vertical
		// tokens become the document's own page tokens. Other views use the builder's split and
		// row counters. Escapes are kept, so ReplacePageTokens still skips them later.
		if (isMultipleLines)
		{
			result = ReplaceToken(result, PageXToken, "1");
			result = ReplaceToken(result, PageXCountToken, "1");

			result = ReplaceToken(result, PageYToken, PageNoToken);
			result = ReplaceToken(result, PageYCountToken, PageCountToken);
		}
		else
		{
			result = ReplaceToken(result, PageXToken, splitNumber.ToString());
			result = ReplaceToken(result, PageXCountToken, splitCount.ToString());

			result = ReplaceToken(result, PageYToken, currentRow.ToString());
			result = ReplaceToken(result, PageYCountToken, totalRows.ToString());
		}

		// The #p$ prefix tells CreateCellObject to run ReplacePageTokens on this text and then
		// strip the prefix.
		return "#p$" + result;
	}

	/// <summary>
	/// Applies the borders of the grid style to a render object.
	/// </summary>
	private void ApplyBorders(IStyleOwner target, Style style)
	{
		// With grid lines off, every border is cleared. Otherwise only borders thicker than one
		// pixel are drawn explicitly, in the border color or in black.
		if (PrintOptions.GridLines == PrintInfo.GridLinesEnum.None)
		{
			target.Style.Borders.All = LineDef.Empty;
			return;
		}

		Color color = Color.Black;
		if (style.Borders.Top > 1 || style.Borders.Right > 1 || style.Borders.Bottom > 1 || style.Borders.Left > 1)
		{
			if (style.Borders.Color.IsEmpty == false)
			{
				color = style.Borders.Color;
			}

			// A fixed '.' decimal separator keeps the point string independent of the current
			// culture. Example: a 2-pixel border at 96 DPI is 1.5 points, written as "1.50pt".
			NumberFormatInfo nfi = new NumberFormatInfo();
			nfi.NumberDecimalSeparator = ".";
			string group;

			// Clearing all sides first means that sides of one pixel or less get no border at all.
			target.Style.Borders.All = LineDef.Empty;

			if (style.Borders.Top > 1)
			{
				double dToPt = ConversionHelpers.ConvertUnits(style.Borders.Top,
											UnitTypeEnum.Pixel,
											UnitTypeEnum.Point,
											screenDpi, 0f);
				group = dToPt.ToString("f", nfi) + "pt";
				target.Style.Borders.Top = new LineDef(group, color);
			}

			if (style.Borders.Right > 1)
			{
				double dToPt = ConversionHelpers.ConvertUnits(style.Borders.Right,
											UnitTypeEnum.Pixel,
											UnitTypeEnum.Point,
											screenDpi, 0f);
				group = dToPt.ToString("f", nfi) + "pt";
				target.Style.Borders.Right = new LineDef(group, color);
			}

			if (style.Borders.Bottom > 1)
			{
				double dToPt = ConversionHelpers.ConvertUnits(style.Borders.Bottom,
											UnitTypeEnum.Pixel,
											UnitTypeEnum.Point,
											screenDpi, 0f);
				group = dToPt.ToString("f", nfi) + "pt";
				target.Style.Borders.Bottom = new LineDef(group, color);
			}

			if (style.Borders.Left > 1)
			{
				group = ConversionHelpers.ConvertUnits(style.Borders.Left,
										UnitTypeEnum.Pixel,
										UnitTypeEnum.Point,
										screenDpi, 0f).ToString("f", nfi) + "pt";
				target.Style.Borders.Left = new LineDef(group, color);
			}
		}
	}

	/// <summary>
	/// Checks whether two rendering passes are needed.
	/// </summary>
	private bool NeedsTwoPasses()
	{
		// Only Normal, Hierarchical and GroupBy can need a second pass. It is needed when the
		// header or footer contains the \G token, whose total comes from the first pass, or when a
		// visible column merges or belongs to a child level.
		bool results = (Grid.DataView == DataViewEnum.Normal ||
						Grid.DataView == DataViewEnum.Hierarchical ||
						Grid.DataView == DataViewEnum.GroupBy);

		if (results)
		{
            results = (PrintOptions.HeaderTextOrEmpty != "" && PrintOptions.HeaderTextOrEmpty.IndexOf(PageYCountToken) >= 0) ||
                      (PrintOptions.FooterTextOrEmpty != "" && PrintOptions.FooterTextOrEmpty.IndexOf(PageYCountToken) >= 0);
			results = results || HasMergedOrLevelColumns();
		}

		return results;
	}

	/// <summary>
	/// Checks if there are merged columns or columns of a child level.
	/// </summary>
	private bool HasMergedOrLevelColumns()
	{
		// Walks every horizontal split when PrintHorizontalSplits is set, otherwise only the first
		// one. It records maxLevel as a side effect and does not stop at the first match, so
		// maxLevel sees every column.
		int loops = 1;
		maxLevel = 0;
		bool results = false;

		if (Grid.PrintInfo.PrintHorizontalSplits)
		{
			loops = Grid.Splits.ColCount;
		}

		for (int i = 0; i < loops; i++)
		{
			for (int j = 0; j < Grid.Splits[i].DisplayColumns.Count; j++)
			{
				if (Grid.Splits[i].DisplayColumns[j].Visible)
				{
					if (Grid.Splits[i].DisplayColumns[j].Merge != ColumnMergeEnum.None ||
						Grid.Splits[i].DisplayColumns[j].DataColumn.Level > 0)
					{
						results = true;

						if (maxLevel < Grid.Splits[i].DisplayColumns[j].DataColumn.Level)
						{
							maxLevel = Grid.Splits[i].DisplayColumns[j].DataColumn.Level;
						}
					}
				}
			}
		}

		return results;
	}

	/// <summary>
	/// Applies the style of a grid cell to a render object.
	/// </summary>
	private void ApplyStyle(IStyleOwner target, Style style, IStyleOwner parent, C1.TalreNex.Style parentStyle)
	{
		// Colors are copied only when UseGridColors is set and they differ from what the parent
		// resolves, so cells whose colors match simply inherit the table's colors.
		Color rForeColor;
		Color igForeColor;
		if (PrintOptions.UseGridColors)
		{
			rForeColor = (Color)C1.TalreNex.Style.GetPropValue(parentStyle, parent, ForeColorPropertyId, (PropertyContext)null);
			igForeColor = style.ForeColor;

			if (!ConversionHelpers.AreColorsEqual(rForeColor, igForeColor))
			{
				target.Style.TextColor = igForeColor;
			}

			Color rBackColor = (Color)C1.TalreNex.Style.GetPropValue(parentStyle, parent, BackColorPropertyId, (PropertyContext)null);
			Color igBackColor = style.BackColor;

			if (!ConversionHelpers.AreColorsEqual(rBackColor, igBackColor))
			{
				target.Style.BackColor = igBackColor;
			}
		}

		// The font is first converted to points, then set only when the parent's resolved font is
		// missing or differs.
		Font fFont = GetFont(style.Font);
		if (fFont != null)
		{
			Font rFont = (Font)C1.TalreNex.Style.GetPropValue(parentStyle, parent, FontPropertyId, (PropertyContext)null);
			if (rFont == null || !rFont.Equals(fFont))
			{
				target.Style.Font = fFont;
			}
		}

		// Each grid picture mode maps to a complete ImageAlign setting. Stretch fills the area
		// without keeping the aspect ratio, Fill best-fits and centers with the aspect kept,
		// Center draws at natural size in the middle, and Tile repeats from the top left.
		if (style.BackgroundImage != null)
		{
			target.Style.BackgroundImage = style.BackgroundImage;

			switch (style.BackgroundPictureDrawMode)
			{
				case BackgroundPictureDrawModeEnum.Stretch:
					target.Style.BackgroundImageAlign.AlignHorz = ImageAlignHorzEnum.Left;
					target.Style.BackgroundImageAlign.AlignVert = ImageAlignVertEnum.Top;
					target.Style.BackgroundImageAlign.BestFit = false;
					target.Style.BackgroundImageAlign.KeepAspectRatio = false;
					target.Style.BackgroundImageAlign.StretchHorz = true;
					target.Style.BackgroundImageAlign.StretchVert = true;
					target.Style.BackgroundImageAlign.TileHorz = false;
					target.Style.BackgroundImageAlign.TileVert = false;
					break;
				case BackgroundPictureDrawModeEnum.Fill:
					target.Style.BackgroundImageAlign.AlignHorz = ImageAlignHorzEnum.Center;
					target.Style.BackgroundImageAlign.AlignVert = ImageAlignVertEnum.Center;
					target.Style.BackgroundImageAlign.BestFit = true;
					target.Style.BackgroundImageAlign.KeepAspectRatio = true;
					target.Style.BackgroundImageAlign.StretchHorz = true;
					target.Style.BackgroundImageAlign.StretchVert = true;
					target.Style.BackgroundImageAlign.TileHorz = false;
					target.Style.BackgroundImageAlign.TileVert = false;
					break;
				case BackgroundPictureDrawModeEnum.Center:
					target.Style.BackgroundImageAlign.AlignHorz = ImageAlignHorzEnum.Center;
					target.Style.BackgroundImageAlign.AlignVert = ImageAlignVertEnum.Center;
					target.Style.BackgroundImageAlign.BestFit = false;
					target.Style.BackgroundImageAlign.KeepAspectRatio = true;
					target.Style.BackgroundImageAlign.StretchHorz = false;
					target.Style.BackgroundImageAlign.StretchVert = false;
					target.Style.BackgroundImageAlign.TileHorz = false;
					target.Style.BackgroundImageAlign.TileVert = false;
					break;
				case BackgroundPictureDrawModeEnum.Tile:
					target.Style.BackgroundImageAlign.AlignHorz = ImageAlignHorzEnum.Left;
					target.Style.BackgroundImageAlign.AlignVert = ImageAlignVertEnum.Top;
					target.Style.BackgroundImageAlign.BestFit = false;
					target.Style.BackgroundImageAlign.KeepAspectRatio = true;
					target.Style.BackgroundImageAlign.StretchHorz = false;
					target.Style.BackgroundImageAlign.StretchVert = false;
					target.Style.BackgroundImageAlign.TileHorz = true;
					target.Style.BackgroundImageAlign.TileVert = true;
					break;
			}
		}

		ApplyBorders(target, style);

		// Nonzero grid padding sides, given in pixels, replace the matching side. Table cells take
		// the padding on CellStyle, so it pads the cell content; other objects take it on Style.
		Margins pad = style.Padding;
		if ((pad.Left != 0 ||
			pad.Right != 0 ||
			pad.Top != 0 ||
			pad.Bottom != 0))
		{
			C1.TalreNex.Style targetStyle = (target is TableCell ? ((TableCell)target).CellStyle : target.Style);

			if (pad.Left != 0)
			{
				targetStyle.Padding.Left = PixelsToUnit(pad.Left);
			}
			if (pad.Right != 0)
			{
				targetStyle.Padding.Right = PixelsToUnit(pad.Right);
			}
			if (pad.Top != 0)
			{
				targetStyle.Padding.Top = PixelsToUnit(pad.Top);
			}
			if (pad.Bottom != 0)
			{
				targetStyle.Padding.Bottom = PixelsToUnit(pad.Bottom);
			}
		}
	}


	/// <summary>
	/// Pixels -> document Unit.
	/// </summary>
	private Unit PixelsToUnit(int pixels)
	{
		return new Unit(ConversionHelpers.ConvertUnits(pixels, UnitTypeEnum.Pixel, UnitTypeEnum.Document, screenDpi, 0f), UnitTypeEnum.Document);
	}

	/// <summary>
	/// Pixels -> document units.
	/// </summary>
	private int PixelsToDocument(int pixels)
	{
		// Rounds to the nearest whole document unit, so every row height and column width passed
		// through here can shift by up to half a unit.
		return (int)Math.Round(ConversionHelpers.ConvertUnits(pixels, UnitTypeEnum.Pixel, UnitTypeEnum.Document, screenDpi, 0f));
	}

	/// <summary>
	/// Hundredths of an inch -> document units.
	/// </summary>
	private int InHsToDocument(int value)
	{
		// Hundredths of an inch need no DPI, hence the zero DPI arguments.
		return (int)Math.Round(ConversionHelpers.ConvertUnits(value, UnitTypeEnum.InHs, UnitTypeEnum.Document, 0f, 0f));
	}

	/// <summary>
	/// Document units -> Pixel.
	/// </summary>
	private int DocumentToPixels(int value)
	{
		// Here the screen DPI is the target DPI, the reverse of PixelsToDocument.
		return (int)Math.Round(ConversionHelpers.ConvertUnits(value, UnitTypeEnum.Document, UnitTypeEnum.Pixel, 0f, screenDpi));
	}

	/// <summary>
	/// Turns one cell's style and text into a render object. Text-only cells become a RenderText.
	/// Cells with a foreground image, or a dictionary key from imageKey or the checkbox text,
	/// become a RenderArea that holds the text and a RenderImage, placed according to the picture
	/// position. Alignment, wrapping, colors, fonts, borders and padding are taken from the grid
	/// style.
	/// </summary>
	private RenderObject CreateCellObject(Style style, string text, double widthPercent, IStyleOwner owner, string imageKey)
	{
		Image image = null;
		ForeGroundPicturePositionEnum ForeGroundPicturePosition;

		// The checkbox keys produced by FormatCellValue switch the cell to a dictionary image with
		// no text.
		if (text == CheckedKey || text == UncheckedKey)
		{
			imageKey = text;
			ForeGroundPicturePosition = ForeGroundPicturePositionEnum.PictureOnly;
		}
		else
		{
			image = style.ForegroundImage;
			ForeGroundPicturePosition = style.ForeGroundPicturePosition;
		}

        // Lets determine the alignment of the Text.
		RenderText txt = new RenderText(document);

		// Header and footer text from PrepareHeaderFooterText carries a #p$ prefix. Its page
		// tokens are turned into document tags and the prefix is removed.
		if (text.Length > 3 && text.Substring(0, 3) == "#p$")
		{
			text = PrintDocumentBuilder.ReplacePageTokens(document, text);
			text = text.Substring(3);
		}

		txt.Text = text;
		txt.SplitHorzBehavior = SplitBehaviorEnum.Never;

		ImageAlign align = new ImageAlign();
		align.BestFit = false;
		align.KeepAspectRatio = true;

		// General alignment right-aligns numeric text and left-aligns everything else, so "12.5"
		// goes right and "abc" goes left.
		AlignHorzEnum AlignHorz = style.HorizontalAlignment;
		if (AlignHorz == AlignHorzEnum.General)
		{
			AlignHorz = ValueHelper.IsNumeric(text) ? AlignHorzEnum.Far : AlignHorzEnum.Near;
		}

		switch (AlignHorz)
		{
			case AlignHorzEnum.Center:
				txt.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Center;
				align.AlignHorz = ImageAlignHorzEnum.Center;
				break;
			case AlignHorzEnum.Far:
				txt.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Right;
				align.AlignHorz = ImageAlignHorzEnum.Right;
				break;
			// Any other value prints left, and AlignHorz is normalised to Near for the picture
			// layouts below.
			default:
				AlignHorz = AlignHorzEnum.Near;
				align.AlignHorz = ImageAlignHorzEnum.Left;
				break;
		}


		switch (style.VerticalAlignment)
		{
			case AlignVertEnum.Center:
				txt.Style.TextAlignVert = C1.TalreNex.AlignVertEnum.Center;
				align.AlignVert = ImageAlignVertEnum.Center;
				break;
			case AlignVertEnum.Bottom:
				txt.Style.TextAlignVert = C1.TalreNex.AlignVertEnum.Bottom;
				align.AlignVert = ImageAlignVertEnum.Bottom;
				break;
			default:
				align.AlignVert = ImageAlignVertEnum.Top;
				break;
		}

		if (PrintOptions.WrapText == PrintInfo.WrapTextEnum.LikeColumn)
		{
			txt.Style.WordWrap = style.Wrap != 0;
		}

		// For plain text, the style goes on the owning table cell when there is one. Otherwise it
		// goes on the text itself, which also gets the percentage width when the owner is not a
		// cell. With no owner, the document style is the parent.
		if (image == null && string.IsNullOrEmpty(imageKey))
		{
			if (owner == null)
			{
				ApplyStyle(txt, style, document, document.Style);
			}
			else
			{
				if (owner is TableCell)
				{
					ApplyStyle(owner, style, owner,
						owner.HasStyle ? owner.Style : null);
				}
				else
				{
					if (widthPercent > 0)
					{
						txt.Width = string.Format(CultureInfo.InvariantCulture, "{0}{1}", widthPercent, PercentParentWidth);
					}

					ApplyStyle(txt, style, owner,
						owner.HasStyle ? owner.Style : null);
				}
			}

			return txt;
		}
		else
		{
			// create the render picture
			RenderImage pic = new RenderImage(document);

			// A dictionary key is used by reference through ImagePath, after making sure the image
			// is stored; otherwise the picture is set directly.
			if (string.IsNullOrEmpty(imageKey))
			{
				pic.Picture = image;
			}
			else
			{
				EnsureDictionaryImage(imageKey);
				pic.ImagePath = imageKey;
			}

			pic.Style.ImageAlign = align;

			// Text and picture share one area. The text is added first, so in the layouts below
			// the text's "next" is the picture and the picture's "prev" is the text.
			RenderArea area = new RenderArea();

			if (owner == null)
			{
				ApplyStyle(area, style, document, document.Style);
			}
			else
			{
				if (owner is TableCell)
				{
					ApplyStyle(owner, style, owner,
						owner.HasStyle ? owner.Style : null);
				}
				else
				{
					if (widthPercent > 0)
					{
						area.Width = string.Format(CultureInfo.InvariantCulture, "{0}{1}", widthPercent, PercentParentWidth);
					}

					ApplyStyle(area, style, owner,
						owner.HasStyle ? owner.Style : null);
				}
			}

			area.Children.Add(txt);
			area.Children.Add(pic);

			// Example: Near puts the picture at the left edge at its natural width, and the text
			// starts at the picture's right edge and takes the remaining width.
			switch (ForeGroundPicturePosition)
			{
				case ForeGroundPicturePositionEnum.Near:
					txt.X = "next.right";
					txt.Y = 0;
					txt.Width = "parent.width-next.width";

					pic.X = 0;
					pic.Y = 0;
					pic.Width = Unit.Auto;
					break;
				case ForeGroundPicturePositionEnum.Far:
					txt.X = 0;
					txt.Y = 0;
					txt.Width = "parent.width-next.width";

					pic.X = "parent.right-width";
					pic.Y = 0;
					pic.Width = Unit.Auto;
					break;
				case ForeGroundPicturePositionEnum.LeftOfText:
					if(AlignHorz==AlignHorzEnum.Far)
					{
						//  if aligned far the text is placed at the right edge of the parent
						//  and the picture is placed before the text.
						txt.X = "parent.right-width";
						txt.Y = 0;
						txt.Width = Unit.Auto;

						pic.X = "prev.left-width";
						pic.Y = 0;
						pic.Width = Unit.Auto;
					}
					else
					{
						txt.X = "next.right";
						txt.Y = 0;
						txt.Width = "parent.width-next.width";

						pic.X = 0;
						pic.Y = 0;
						pic.Width = Unit.Auto;
					}
					break;
				case ForeGroundPicturePositionEnum.RightOfText:
					if (AlignHorz == AlignHorzEnum.Far)
					{
						txt.X = 0;
						txt.Y = 0;
						txt.Width = "parent.width-next.width";

						pic.X = "parent.right-width";
						pic.Y = 0;
						pic.Width = Unit.Auto;
					}
					else
					{
						// Left or centred text keeps its natural width, and the picture follows
						// directly after it.
						txt.Width = Unit.Auto;

						pic.X = "prev.right";
						pic.Y = 0;
						pic.Width = Unit.Auto;
					}
						
					break;
				// TopOfText lays the text below the full-width picture; BottomOfText only sets the
				// picture to full width.
				case ForeGroundPicturePositionEnum.TopOfText:
					txt.X = 0;
					txt.Y = "next.bottom";
					pic.Width = "100%";
					break;
				case ForeGroundPicturePositionEnum.BottomOfText:
					pic.Width = "100%";
					break;
				// PictureOnly collapses the text object so it takes no space; TextOnly collapses
				// the picture in the same way.
				case ForeGroundPicturePositionEnum.PictureOnly:
					txt.Visibility = VisibilityEnum.Collapse;
					pic.Width = "100%";
					break;
				case ForeGroundPicturePositionEnum.TextOnly:
					pic.Visibility = VisibilityEnum.Collapse;
					break;
			} // switch (ForeGroundPicturePosition)

			return area;
		}
	} // RenderObject CreateCellObject(Style, string, double, IStyleOwner, string)


	/// <summary>
	/// Inserts the Caption of the control.
	/// </summary>
	private void RenderGridCaption(RenderTable table)
	{
		// A blank caption, or the measuring pass, adds no row. Otherwise one row is used, spanning
		// the table width as each view counts its columns.
		if (Grid.Caption.Trim() != "" && isRendering)
		{
			Style captionStyle = Grid.CaptionStyle;

			table.Rows[renderRow].Height = new Unit(PixelsToDocument(Grid.CaptionHeight), UnitTypeEnum.Document);
			table.Cells[renderRow, 0].RenderObject = CreateCellObject(captionStyle, Grid.Caption, 100, null, EmptyText);

			switch (Grid.DataView)
			{
				case DataViewEnum.Normal:
				case DataViewEnum.GroupBy:
				case DataViewEnum.Hierarchical:
					table.Cells[renderRow, 0].SpanCols = columns.Count;
					table.Cells[renderRow, 0].HorzSplitBehavior = CellSplitBehaviorEnum.Copy;
					break;
				case DataViewEnum.Form:
					table.Cells[renderRow, 0].SpanCols = 2;
					break;
				case DataViewEnum.Inverted:
					// Inverted tables have one heading column plus one column per record, hence
					// rowCount + 1.
					table.Cells[renderRow, 0].SpanCols = rowCount + 1;
					table.Cells[renderRow, 0].HorzSplitBehavior = CellSplitBehaviorEnum.Copy;
					break;
				case DataViewEnum.MultipleLines:
				case DataViewEnum.MultipleLinesFixed:
					table.Cells[renderRow, 0].SpanCols = table.Cols.Count;
					break;
			}

			gridHeaderPrinted = true;
			renderRow++;
		}
	} // void RenderGridCaption(RenderTable)

	/// <summary>
	/// Inserts the Caption of the splits.
	/// </summary>
	private void RenderSplitCaptions(RenderTable table)
	{
		// Consecutive columns from the same split share one caption cell spanning them, with their
		// percentage widths summed. For example, split indices 0, 0, 1 give one cell over two
		// columns and one over the third.
		if (Grid.viewManager.ActiveView.Caption2.Trim() != "" && isRendering)
		{
			table.Rows[renderRow].Height = new Unit(PixelsToDocument(Grid.viewManager.ActiveView.CaptionHeight3), UnitTypeEnum.Document);

			int colIdx = 0;
			while (colIdx < columns.Count)
			{
				int splIdx = columns[colIdx].SplitIndex;

				Style ds = Grid.Splits[splIdx].CaptionStyle;
				string dh = Grid.Splits[splIdx].Caption;

				double maxWidth = 0;
				int colSpan = 0;
				while (colIdx < columns.Count && splIdx == columns[colIdx].SplitIndex)
				{
					maxWidth += columns[colIdx].PercentWidth;
					colIdx++;
					colSpan++;
				}

				// colIdx is already past the run, so colIdx - colSpan is the run's first column.
				currentCell = table.Cells[renderRow, (colIdx - colSpan)];
				currentCell.RenderObject = CreateCellObject(ds, dh, maxWidth, currentCell, EmptyText);
				currentCell.SpanCols = colSpan;
			}

			splitHeadersPrinted = true;
			renderRow++;
		}
	} // void RenderSplitCaptions(RenderTable)

	/// <summary>
	/// Inserts the headings for the grid.
	/// </summary>
	private void RenderColumnHeaders(RenderTable table)
	{
		// Heading height is the grid's cell height, raised to the measured text height unless rows
		// keep the grid heights (fixedRowHeight -1).
		if (Grid.ColumnHeaders)
		{
			int rsh = PixelsToDocument(Grid.viewManager.ActiveView.CellHeight);
			// MeasureHeaderHeight also stores each column's caption and heading style in columns,
			// and the loop below prints those values. It runs in both passes.
			int lrsh = PixelsToDocument(MeasureHeaderHeight());

			if (fixedRowHeight >= 0 && rsh < lrsh)
			{
				rsh = lrsh;
			}

			if (isRendering)
			{
				table.Rows[renderRow].Height = new Unit(rsh, UnitTypeEnum.Document);

				for (int i = 0; i < columns.Count; i++)
				{
					ColumnCell col = columns[i];
					currentCell = table.Cells[renderRow, i];

					// hide the divider?
					if (Grid.Splits[col.SplitIndex].DisplayColumns[col.ColumnIndex].HeaderDivider == false &&
						i != (columns.Count - 1))
					{
						// A column with HeaderDivider off loses its right grid line, except the
						// last column, which keeps the table's outer edge.
						currentCell.Style.GridLines.Right = LineDef.Empty;
					}

					currentCell.RenderObject = CreateCellObject(col.CellStyle, col.Text, col.PercentWidth, currentCell, EmptyText);
				}

				columnHeadersPrinted = true;
				renderRow++;
			}
		}
	} // void RenderColumnHeaders(RenderTable)

	/// <summary>
	/// Inserts the footers for the grid.
	/// </summary>
	private void RenderColumnFooters(RenderTable table)
	{
		// Footers are rendered only in the rendering pass.
		if (isRendering == false)
		{
			return;
		}

		if (Grid.ColumnFooters)
		{
			table.Rows[renderRow].Height = new Unit(PixelsToDocument(Grid.viewManager.ActiveView.CaptionHeight2), UnitTypeEnum.Document);

			for (int i = 0; i < columns.Count; i++)
			{
				ColumnCell col = columns[i];
				C1DisplayColumn dc = Grid.Splits[col.SplitIndex].DisplayColumns[col.ColumnIndex];
				C1DataColumn dac = dc.DataColumn;
				Style ds = dc.FooterStyle;
				// A FooterTag, when one is set, is printed in place of FooterText.
				string dh = dac.FooterTag != null ? dac.FooterTag.ToString() : dac.FooterText;

				currentCell = table.Cells[renderRow, i];

				// hide the divider?
				if (dc.FooterDivider == false &&
					i != (columns.Count - 1))
				{
					currentCell.Style.GridLines.Right = LineDef.Empty;
				}

				currentCell.RenderObject = CreateCellObject(ds, dh, col.PercentWidth, currentCell, EmptyText);
			}

			// Marks the footer row as a page footer, so it is repeated at the bottom of each page.
			if (PrintOptions.RepeatColumnFooters)
			{
				table.RowGroups[renderRow, 1].PageFooter = true;
			}

			renderRow++;
		}
	}

	/// <summary>
	/// Only pure white, compared by ARGB, becomes transparent. The three-part header and footer
	/// place their parts at the same X and Y, and a white background on a later part would cover
	/// the parts beneath it.
	/// </summary>
	private void MakeWhiteTransparent(C1.TalreNex.Style style)
	{
        if (style.BackColor.ToArgb() == Color.White.ToArgb())
        {
            style.BackColor = Color.Transparent;
        }
	}

	/// <summary>
	/// Builds the page header. With owner drawing, it raises the grid's header event on a
	/// C1OwnerDrawPrint sized to PageHeaderHeight and returns what the handler drew. Otherwise it
	/// lays the left, center and right header parts into an area of pageHeaderHeight, using
	/// PageHeaderStyle centred vertically.
	/// </summary>
	private RenderObject CreatePageHeader()
	{
		if (PrintOptions.OwnerDrawPageHeader)
		{
			// created the object we will pass.
			C1OwnerDrawPrint oPrint = new C1OwnerDrawPrint(document);
			oPrint.SetHeightInch(PrintOptions.PageHeaderHeight / 100f);
			oPrint.CreateRenderArea();
			OwnerDrawPageEventArgs args = new OwnerDrawPageEventArgs(oPrint);

			// tell the grid we are going to draw.
			Grid.RaiseOwnerDrawPageHeader(args);

			// make the object create it's page contents.
			oPrint.Reset();

			// return the top
			return oPrint.GetRenderObject();
		}

		RenderArea area = new RenderArea(document);
		area.Name = "pageHeader";
		area.Height = new Unit(pageHeaderHeight, UnitTypeEnum.Document);
		Style style = PrintOptions.PageHeaderStyle;
		style.VerticalAlignment = AlignVertEnum.Center;

		const int LEFT = 0;
		const int CENTER = 1;
		const int RIGHT = 2;

		// A single non-empty part takes the whole area with its own alignment. Left-only text
		// keeps Near, Center or Far from the style and defaults any other value to Near.
		if (headerParts[CENTER] == "" && headerParts[RIGHT] == "")
		{
			if (style.HorizontalAlignment != AlignHorzEnum.Near &&
				style.HorizontalAlignment != AlignHorzEnum.Center &&
				style.HorizontalAlignment != AlignHorzEnum.Far)
			{
				style.HorizontalAlignment = AlignHorzEnum.Near;
			}

			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(headerParts[LEFT]), 100, currentCell, string.Empty);
			txt.Height = "100%parent";
			area.Children.Add(txt);
		}
		else if (headerParts[LEFT] == "" && headerParts[RIGHT] == "")
		{
			style.HorizontalAlignment = AlignHorzEnum.Center;
			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(headerParts[CENTER]), 100, currentCell, string.Empty);
			txt.Height = "100%parent";
			area.Children.Add(txt);
		}
		else if (headerParts[LEFT] == "" && headerParts[CENTER] == "")
		{
			style.HorizontalAlignment = AlignHorzEnum.Far;
			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(headerParts[RIGHT]), 100, currentCell, string.Empty);
			txt.Height = "100%parent";
			area.Children.Add(txt);
		}
		else
		{
			// With several parts in use, three full-height objects at the origin are aligned left,
			// center and right.
			style.HorizontalAlignment = AlignHorzEnum.Near;
			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(headerParts[LEFT]), 100, currentCell, string.Empty);
			txt.X = 0;
			txt.Y = 0;
			txt.Height = "100%parent";
            MakeWhiteTransparent(txt.Style);
			area.Children.Add(txt);
            
			style.HorizontalAlignment = AlignHorzEnum.Center;
            txt = CreateCellObject(style, PrepareHeaderFooterText(headerParts[CENTER]), 100, currentCell, string.Empty);
            txt.X = 0;
            txt.Y = 0;
            txt.Height = "100%parent";
            MakeWhiteTransparent(txt.Style);
			area.Children.Add(txt);

			style.HorizontalAlignment = AlignHorzEnum.Far;
			txt = CreateCellObject(style, PrepareHeaderFooterText(headerParts[RIGHT]), 100, currentCell, string.Empty);
			txt.X = 0;
			txt.Y = 0;
			txt.Height = "100%parent";
            MakeWhiteTransparent(txt.Style);
			area.Children.Add(txt);
		}

		return area;
	}

	/// <summary>
	/// Uses the same layout as CreatePageHeader, but with the footer parts, PageFooterStyle, the
	/// footer height and the grid's footer event.
	/// </summary>
	private RenderObject CreatePageFooter()
	{
		if (PrintOptions.OwnerDrawPageFooter)
		{
			// created the object we will pass.
			C1OwnerDrawPrint oPrint = new C1OwnerDrawPrint(document);
			oPrint.SetHeightInch(PrintOptions.PageFooterHeight / 100f);
			oPrint.CreateRenderArea();
			OwnerDrawPageEventArgs args = new OwnerDrawPageEventArgs(oPrint);

			// tell the grid we are going to draw.
			Grid.RaiseOwnerDrawPageFooter(args);

			// make the object create it's page contents.
			oPrint.Reset();

			// return the top
			return oPrint.GetRenderObject();
		}

		RenderArea area = new RenderArea(document);
		area.Name = "pageFooter";
		area.Height = new Unit(pageFooterHeight, UnitTypeEnum.Document);

		Style style = PrintOptions.PageFooterStyle;
		style.VerticalAlignment = AlignVertEnum.Center;

		const int LEFT = 0;
		const int CENTER = 1;
		const int RIGHT = 2;

		if (footerParts[CENTER] == "" && footerParts[RIGHT] == "")
		{
			if (style.HorizontalAlignment != AlignHorzEnum.Near &&
				style.HorizontalAlignment != AlignHorzEnum.Center &&
				style.HorizontalAlignment != AlignHorzEnum.Far)
			{
				style.HorizontalAlignment = AlignHorzEnum.Near;
			}

			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(footerParts[LEFT]), 100, currentCell, string.Empty);
			txt.Height = "100%parent";
			area.Children.Add(txt);
		}
		else if (footerParts[LEFT] == "" && footerParts[RIGHT] == "")
		{
			style.HorizontalAlignment = AlignHorzEnum.Center;
			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(footerParts[CENTER]), 100, currentCell, string.Empty);
			txt.Height = "100%parent";
			area.Children.Add(txt);
		}
		else if (footerParts[LEFT] == "" && footerParts[CENTER] == "")
		{
			style.HorizontalAlignment = AlignHorzEnum.Far;
			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(footerParts[RIGHT]), 100, currentCell, string.Empty);
			txt.Height = "100%parent";
			area.Children.Add(txt);
		}
		else
		{
			// In the three-part footer, the area stacks its children left to right.
			area.Stacking = StackingRulesEnum.BlockLeftToRight;

			style.HorizontalAlignment = AlignHorzEnum.Near;
			RenderObject txt = CreateCellObject(style, PrepareHeaderFooterText(footerParts[LEFT]), 100, currentCell, string.Empty);
			txt.X = 0;
			txt.Y = 0;
			txt.Height = "100%parent";
            MakeWhiteTransparent(txt.Style);
			area.Children.Add(txt);

			style.HorizontalAlignment = AlignHorzEnum.Center;
			txt = CreateCellObject(style, PrepareHeaderFooterText(footerParts[CENTER]), 100, currentCell, string.Empty);
			txt.X = 0;
			txt.Y = 0;
			txt.Height = "100%parent";
            MakeWhiteTransparent(txt.Style);
			area.Children.Add(txt);

			style.HorizontalAlignment = AlignHorzEnum.Far;
			txt = CreateCellObject(style, PrepareHeaderFooterText(footerParts[RIGHT]), 100, currentCell, string.Empty);
			txt.X = 0;
			txt.Y = 0;
			txt.Height = "100%parent";
            MakeWhiteTransparent(txt.Style);
			area.Children.Add(txt);
		}

		return area;
	}

	/// <summary>
	/// Marks the header rows that are repeated on each page.
	/// </summary>
	private void MarkPageHeaderRows(RenderTable table)
	{
		// renderRow counts the heading rows rendered so far. Rows that should not repeat are
		// removed from the front (the grid caption) or the end of the range, and the rest become
		// one repeated page header group. Example: caption, split caption and headings give
		// renderRow 3; if only the caption is not repeated, the group starts at row 1 and covers 2
		// rows.
		int counter = 0;
		int positions = renderRow;
		if (gridHeaderPrinted && PrintOptions.RepeatGridHeader == false)
		{
			counter += 1;
			positions = positions - 1;
		}
		if (splitHeadersPrinted && PrintOptions.RepeatSplitHeaders == false)
		{
			if (counter > 0)
			{
				counter += 1;
				positions = positions - 1;
			}
			else if (columnHeadersPrinted && PrintOptions.RepeatColumnHeaders == false)
			{
				positions = positions - 1;
			}
		}
		if (columnHeadersPrinted && PrintOptions.RepeatColumnHeaders == false)
		{
			positions = positions - 1;
		}

		// Nothing is marked when no heading row is left.
		if (positions > 0)
		{
			table.RowGroups[counter, positions].PageHeader = true;
		}
	}

	/// <summary>
	/// Prints MultipleLines views, where each record spans several sub-lines. Each visible column's
	/// right edge on its sub-line is collected, the distinct edges become table columns sized in
	/// percent of the widest line, and every column then spans the table columns between the
	/// previous edge on its line and its own edge. Caption, headings and one block of rows per
	/// record follow.
	/// </summary>
	private void RenderMultipleLines(RenderTable table)
	{
		int columnCount = Grid.viewManager.ActiveView.ColumnCount;
		Split split = (Split)Grid.viewManager.ActiveView;
		columns.Clear();

		int maxLen = 0;
		int lastSubLine = -1;
		int common = 0;

		// vertical distribution
		for (int i = 0; i < columnCount; i++)
		{
			if (split.DisplayColumns[i].Visible)
			{
				C1DisplayColumn displayColumn = split.DisplayColumns[i];

				ColumnCell e;
				e = new ColumnCell();

                // Here SplitIndex holds the column's sub-line, the line within the record it
                // prints on.
                e.SplitIndex = displayColumn.SubLine;
				e.ColumnIndex = i;
                e.Width = split.GetHeaderCellRect(i).Width;

				// On a new sub-line, the previous line's length feeds common, the widest line so
				// far, and the running length restarts at 0.
				if (lastSubLine < displayColumn.SubLine)
				{
					if (common < maxLen)
					{
						common = maxLen;
					}

					maxLen = 0;
				}

				// PixelWidth holds the running right edge in document units, rounded down to a
				// multiple of 10 so nearly equal edges on different lines coincide. For example,
				// widths of 104 and 97 units give edges 100 and 190.
				maxLen += PixelsToDocument(e.Width) / 10 * 10;
				e.PixelWidth = maxLen;

				columns.Add(e);

				lastSubLine = displayColumn.SubLine;
			}
		}

		// final columns sizes
		if (common < maxLen)
		{
			common = maxLen;
		}

		// wk is the ratio of page width to the widest line.
		double wk = pageWidth * 1.0 / common;

		for (int j = 0; j < columns.Count; j++)
		{
			ColumnCell e = columns[j];
			// The last column of each line is stretched to the widest line, so every line ends at
			// the same edge.
			if ((j < (columns.Count - 1) && e.SplitIndex < columns[j + 1].SplitIndex) ||
				j == (columns.Count - 1))
			{
				e.PixelWidth = common;
				columns[j] = e;
			}
		}

		// the grouping column first
		IComparer<ColumnCell> comparer = new PixelWidthComparer();
		// Sorting by edge lets the distinct edges below come out in ascending order; each edge
		// becomes one table column boundary.
		columns.Sort(comparer);

		List<int> edges = new List<int>();
		for (int j = 0; j < columns.Count; j++)
		{
			if (edges.IndexOf(columns[j].PixelWidth) < 0)
			{
				edges.Add(columns[j].PixelWidth);
			}
		}

		table.Cols.Count = edges.Count;

		int lastSize;
		double currUnit, totalUnits;
		lastSize = 0;
		currUnit = 0;
		totalUnits = 0;

		// Each table column takes its edge gap as a percentage of the widest line, and the last
		// one takes whatever is left of 100, so rounding leaves no gap. Example: edges 100, 150
		// and 300 give 33.33, 16.67 and 50.
		for (int i = 0; i < edges.Count; i++)
		{
			currUnit = Math.Round((edges[i] - lastSize) * 100 * wk / pageWidth, 2);

			if (i == edges.Count - 1)
			{
				table.Cols[i].Width = new Unit(100 - totalUnits, ReferenceEnum.Self, DimensionEnum.Width);
			}
			else
			{
				table.Cols[i].Width = new Unit(currUnit, ReferenceEnum.Self, DimensionEnum.Width);
			}

			lastSize = edges[i];
			totalUnits += currUnit;
		}

		// final: recalculate column span
		// the multi-column-height columns first
		comparer = new ColumnIndexComparer();
		// Back to column order. The span loop and the row renderers expect sub-line numbers to be
		// non-decreasing in this order.
		columns.Sort(comparer);

		int lastEdge, lastLine;
		lastEdge = -1;
		lastLine = -1;

		for (int j = 0; j < columns.Count; j++)
		{
			ColumnCell cell = columns[j];

			if (lastLine < cell.SplitIndex)
			{
				lastEdge = -1;
			}

			lastLine = cell.SplitIndex;

			// A column spans from just after the previous edge on its line up to its own edge.
			// With edges 100, 150 and 300, a line split at 150 and 300 gets spans of 2 and 1.
			for (int i = lastEdge + 1; i < edges.Count; i++)
			{
				if (cell.PixelWidth == edges[i])
				{
					cell.SpanCount = i - lastEdge;

					lastEdge = i;

					break;
				}
			}

			columns[j] = cell;
		}

		RenderGridCaption(table);
		RenderMultiLineHeaders(table, lastLine + 1, split);

		MarkPageHeaderRows(table);

		for (int row = 0; row < rowCount; row++)
		{
			RenderMultiLineRow(table, lastLine + 1, split, row);

			RowsPrinted = row;
		}
	}

	/// <summary>
	/// Prints one heading row per sub-line, with each column's caption in the first free table
	/// column of its line, spanning SpanCount columns.
	/// </summary>
	private void RenderMultiLineHeaders(RenderTable table, int lineCount, Split split)
	{
		if (split.ColumnHeaders == false)
		{
			return;
		}

		int start = 0;
		int line = 0;
		int col = 0;
		int height = 0;

		for (int h = 0; h < lineCount; h++)
		{
			for (int i = start; i < columns.Count; i++)
			{
				ColumnCell cell = columns[i];
				// A higher sub-line closes the current table row, using the height of the last
				// heading on the line, and the outer loop restarts from this column.
				if (line < cell.SplitIndex)
				{
					table.Rows[renderRow].Height = new Unit(height, UnitTypeEnum.Document);
					renderRow = renderRow + 1;

					line = cell.SplitIndex;
					start = i;
					col = 0;
					break;
				}

                height = PixelsToDocument(split.GetHeaderCellRect(cell.ColumnIndex).Height);
                Style headingStyle = split.DisplayColumns[cell.ColumnIndex].HeadingStyle;
                string caption = split.DisplayColumns[cell.ColumnIndex].DataColumn.Caption;

				currentCell = table.Cells[renderRow, col];

                currentCell.RenderObject = CreateCellObject(headingStyle, caption, 100, currentCell, EmptyText);
                currentCell.SpanCols = cell.SpanCount;
				col += cell.SpanCount;
			}
		}

		// The last line has no following column to close it, so it is closed here.
		table.Rows[renderRow].Height = new Unit(height, UnitTypeEnum.Document);
		renderRow = renderRow + 1;
	} // void RenderMultiLineHeaders(RenderTable, int, Split)

	/// <summary>
	/// Follows the same line-by-line walk as RenderMultiLineHeaders, filling one table row per
	/// sub-line with the record's formatted values. Each row's height is that of its last cell.
	/// </summary>
	private void RenderMultiLineRow(RenderTable table, int lineCount, Split split, int row)
	{
		int start = 0;
		int line = 0;
		int col = 0;
		int height = 0;

		for (int i = 0; i < lineCount; i++)
		{
			for (int j = start; j < columns.Count; j++)
			{
				ColumnCell cell = columns[j];
				if (line < cell.SplitIndex)
				{
					line = cell.SplitIndex;
					start = j;
					col = 0;
					table.Rows[renderRow].Height = new Unit(height, UnitTypeEnum.Document);
					renderRow = renderRow + 1;
					break;
				}

				C1DisplayColumn displayColumn = split.DisplayColumns[cell.ColumnIndex];
				Style cellStyle = split.GetCellStyle(row, displayColumn, PrintOptions.ShowSelection == false, false);
				string text = (split.GetData(row, displayColumn, -1)).ToString();
				FormatCellValue(displayColumn, ref text, ref cellStyle);

				height = PixelsToDocument(split.ComputeCellRect(row, cell.ColumnIndex).Height);

				currentCell = table.Cells[renderRow, col];
				currentCell.RenderObject = CreateCellObject(cellStyle, text, 100, currentCell, EmptyText);
				currentCell.SpanCols = cell.SpanCount;

				col += cell.SpanCount;
			}
		}

		table.Rows[renderRow].Height = new Unit(height, UnitTypeEnum.Document);
		renderRow = renderRow + 1;
	}

	

	/// <summary>
	/// Prints the Form view as a two-column table, headings at 30% and values at 70%. Each record
	/// gets a banner row showing the current-row or standard-row picture across both columns,
	/// followed by one row for each visible column.
	/// </summary>
	private void RenderForm(RenderTable table)
	{
		ColumnHeaderView view = Grid.viewManager.ActiveView as ColumnHeaderView;
		if (view != null)
		{
			table.Cols.Count = 2;

			RenderGridCaption(table);
			MarkPageHeaderRows(table);

			Style c = view.HeadingStyle;
			ApplyStyle(table.Cols[0], c, table, table.Style);
			table.Cols[0].Width = "30%parent.width";
			table.Cols[1].Width = "70%parent.width";

			for (int e = 0; e < rowCount; e++)
			{
				table.Rows[renderRow].Height = new Unit(PixelsToDocument(view.GetRowBounds(0).Height), UnitTypeEnum.Document);

				// With OneFormPerPage, every record after the first starts on a new page.
				if (e > 0 && Grid.PrintInfo.OneFormPerPage)
				{
					table.Rows[renderRow].PageBreakBehavior = PageBreakBehaviorEnum.MustBreak;
				}

				// The banner uses a clone of the heading style, so the picture set here does not
				// change the view's own style. The clone is disposed once the cell object is made.
				using (Style g = view.HeadingStyle.CloneStyle())
				{
					if (e == view.CurrentRow)
					{
						g.ForegroundImage = Grid.PictureCurrentRow;
					}
					else
					{
						g.ForegroundImage = Grid.PictureStandardRow;
					}

					currentCell = table.Cells[renderRow, 0];
					currentCell.SpanCols = 2;
                    currentCell.RenderObject = CreateCellObject(g, EmptyText, 100, currentCell, EmptyText);
				}

				renderRow = renderRow + 1;

                int totalDC = view.DisplayColumns.Count;

				for (int j = 0; j < totalDC; j++)
				{
                    if (view.DisplayColumns[j].Visible)
                    {
					    table.Rows[renderRow].Height = new Unit(PixelsToDocument(view.ComputeCellRect(0, j).Height), UnitTypeEnum.Document);

					    // heading
					    string f = (view.DisplayColumns[j].DataColumn.Caption);
					    c = view.DisplayColumns[j].HeadingStyle;

					    currentCell = table.Cells[renderRow, 0];
					    currentCell.RenderObject = CreateCellObject(c, f, 100, currentCell, EmptyText);

					    // data
					    C1DisplayColumn h = view.DisplayColumns[j];
					    c = view.GetCellStyle(e, h, PrintOptions.ShowSelection == false, false);
					    f = (view.GetData(e, h, -1)).ToString();
					    FormatCellValue(h, ref f, ref c);

					    currentCell = table.Cells[renderRow, 1];
					    currentCell.RenderObject = CreateCellObject(c, f, 100, currentCell, EmptyText);

					    renderRow = renderRow + 1;
                    }
				}

				RowsPrinted = e;
            }
		}
	} // void RenderForm(RenderTable)

	/// <summary>
	/// Prints the Inverted view transposed. Column 0 holds the headings and each record gets its
	/// own table column. The first row shows a record-selector picture per record, and every
	/// visible display column becomes a row of values.
	/// </summary>
	private void RenderInverted(RenderTable table)
	{
        SplitView ew = Grid.viewManager.ActiveView as SplitView;
        if (ew != null)
        {
            RenderGridCaption(table);

            table.Rows[renderRow].Height = new Unit(PixelsToDocument(ew.GetRowBounds(0).Height), UnitTypeEnum.Document);
            int maxWidth = PixelsToDocument(ew.GetHeaderCellRect(0).Width);

			table.Cols[0].Width = new Unit(maxWidth, UnitTypeEnum.Document);
            currentCell = table.Cells[renderRow, 0];
            using (Style df = ew.RecordSelectorStyle.CloneStyle())
            {
                df.ForegroundImage = Grid.PictureHeaderRow;
                df.HorizontalAlignment = AlignHorzEnum.Center;
                df.ForeGroundPicturePosition = ForeGroundPicturePositionEnum.BottomOfText;

                currentCell.RenderObject = CreateCellObject(df, EmptyText, 100, currentCell, EmptyText);
            }
            
			// Each record becomes a table column, whose width comes from GetColumnWidth2 for that
			// record.
			for (int i = 0; i < rowCount; i++)
			{
				int col1Width = PixelsToDocument(ew.GetColumnWidth2(i));

				table.Cols[i + 1].Width = new Unit(col1Width, UnitTypeEnum.Document);
				currentCell = table.Cells[renderRow, i + 1];

                using (Style df = ew.RecordSelectorStyle.CloneStyle())
                {
                    if (i == ew.CurrentRow)
                    {
                        df.ForegroundImage = Grid.PictureCurrentRow;
                    }
                    else
                    {
                        df.ForegroundImage = Grid.PictureStandardRow;
                    }

                    currentCell.RenderObject = CreateCellObject(df, EmptyText, 100, currentCell, EmptyText);
                }
			}

			renderRow = renderRow + 1;

            // Each visible display column becomes a table row, with its caption in column 0 and
            // record j's value in column j + 1.
            for (int i = 0; i < ew.DisplayColumns.Count; i++)
            {
                if (ew.DisplayColumns[i].Visible)
                {
                    table.Rows[renderRow].Height = new Unit(PixelsToDocument(ew.GetHeaderCellRect(i).Height), UnitTypeEnum.Document);

                    string ida = ew.DisplayColumns[i].DataColumn.Caption;
                    Style dic = ew.DisplayColumns[i].HeadingStyle;

                    currentCell = table.Cells[renderRow, 0];
                    currentCell.RenderObject = CreateCellObject(dic, ida, 100, currentCell, EmptyText);

                    for (int j = 0; j < rowCount; j++)
                    {
                        C1DisplayColumn idc = ew.DisplayColumns[i];
                        dic = ew.GetCellStyle(j, idc, PrintOptions.ShowSelection == false, false);
                        ida = (ew.GetData(j, idc, -1)).ToString();
                        FormatCellValue(idc, ref ida, ref dic);

                        currentCell = table.Cells[renderRow, j + 1];
                        if (PrintOptions.GridLines == PrintInfo.GridLinesEnum.None)
                        {
                            currentCell.Style.GridLines.All = LineDef.Empty;
                        }
                        currentCell.RenderObject = CreateCellObject(dic, ida, 100, currentCell, EmptyText);
                    }
                    renderRow = renderRow + 1;
                }
            }

            // The counters advance once for the whole inverted grid.
            gridIndex = gridIndex + 1;
            currentRow = currentRow + 1;
            splitNumber = 1;
        }
	} // void RenderInverted(RenderTable)

	//
	//  Main method for printing groupbys
	//

	private void RenderGroupBy(RenderTable table)
	{
		// The glyphs go into the dictionary before any row refers to them by key.
		EnsureDictionaryImage(GroupClosedKey);
		EnsureDictionaryImage(GroupOpenedKey);

		GroupByView view = Grid.viewManager.ActiveView as GroupByView;
		if (view != null)
		{
			RenderGridCaption(table);
			RenderGroupByArea(table);

			RenderSplitCaptions(table);
			RenderColumnHeaders(table);
			MarkPageHeaderRows(table);

			// Iterates the view's rows, which include group rows. Only data rows are measured and
			// can grow or be capped.
			for (int rIdx = 0; rIdx < view.Rows.Count; rIdx++)
			{
				C1.Win.GaldaTia.BaseGrid.ViewRow e = view.Rows[rIdx];
				int rsHeight = PixelsToDocument(view.GetRowHeight(rIdx));
				if (e is GroupRow == false)
				{
					int dht = MeasureRowHeight(rIdx);

					if (fixedRowHeight >= 0)
					{
						if (rsHeight < dht)
						{
							rsHeight = dht;
						}

						if (fixedRowHeight > 0 && rsHeight > fixedRowHeight)
						{
							rsHeight = fixedRowHeight;
						}
					}
				}

				if (isRendering)
				{
					if (PrintOptions.RowCanSplit)
					{
						table.Rows[renderRow].SplitBehavior = SplitBehaviorEnum.SplitIfNeeded;
					}

					if (PrintOptions.VarRowHeight != PrintInfo.RowHeightEnum.LikeGrid)
					{
						table.Rows[renderRow].Height = new Unit(rsHeight, UnitTypeEnum.Document);
					}

					if (e is GroupRow)
					{
						GroupRow groupRow = (GroupRow)e;
						RenderGroupRow(table, groupRow, view, rIdx, rsHeight);
					}
					else
					{
						for (int i = 0; i < columns.Count; i++)
						{
							ColumnCell rs = columns[i];
							// A zero span means the cell is covered by a merged cell above, so it
							// is left empty.
							CellSpan sr = (CellSpan)mergeSpans.GetValue(rIdx, i);
							if (sr.RowSpan != 0)
							{
								string h = rs.Text;

								C1DisplayColumn cdc = Grid.Splits[rs.SplitIndex].DisplayColumns[rs.ColumnIndex];
								PresentationEnum dcp = cdc.DataColumn.ValueItems.Presentation;
								Style cds = rs.CellStyle;

								// Owner-drawn cells become metafile pictures when the event
								// handler draws them, and radio-button columns are painted into a
								// picture from their value items. In both cases the cell text is
								// dropped when a picture is produced.
								if (cdc.OwnerDraw)
								{
									Image img = CreateOwnerDrawImage(DocumentToPixels(rs.PixelWidth), DocumentToPixels(rsHeight), 0, rIdx, i, h, cds, cdc);

									if (img != null)
									{
										cds.ForegroundImage = img;
										h = EmptyText;
									}
								}
								else if (dcp == PresentationEnum.RadioButton)
								{
									h = cdc.DataColumn.ValueItems.getValue(h);

									Image img = CreateRadioButtonImage(DocumentToPixels(rs.PixelWidth), DocumentToPixels(rsHeight), h, cds, cdc);

									if (img != null)
									{
										cds.ForegroundImage = img;
										h = EmptyText;
									}
								}

								currentCell = table.Cells[renderRow, i];
								ApplyGridLines(rs, currentCell);
                                currentCell.RenderObject = CreateCellObject(cds, h, rs.PercentWidth, currentCell, rs.ExpandKey);

								if (sr.RowSpan > 1)
								{
									table.Cells[renderRow, i].SpanRows = sr.RowSpan;
								}
							}
						}
					}
				}

				// renderRow advances for group rows and data rows alike, in both passes.
				renderRow = renderRow + 1;
				RowsPrinted = rIdx;
			}

			RenderColumnFooters(table);
		}
	} // void RenderGroupBy(RenderTable)

	// 
	//  Add a group row to the main groupby view
	// 
	private void RenderGroupRow(RenderTable table, GroupRow groupRow, GroupByView view, int row, int height)
	{
		// For each split, the split's first column starts a group cell with the expand glyph and
		// the group text. Later columns either show their aggregate or widen that group cell.
		table.Rows[renderRow].Height = new Unit(height, UnitTypeEnum.Document);

		GroupByView groupView = view;
		// The group row's Level selects which grouped column it belongs to, and that column's
		// grouped value is the text.
		C1DataColumn groupColumn = Grid.groupedColumns[groupRow.Level];
		C1DisplayColumn groupDisplayColumn = view.DisplayColumns[groupColumn];
		string groupText = view.getGroupedData(row, groupDisplayColumn);

		Style groupStyle = null;
		Style aggregateStyle = null;

		int lastSplit = -1;
		int groupCell = -1;
					
		bool hasAggregate = false;

		for (int i = 0; i < columns.Count; i++)
		{
			RenderArea groupArea = null;
			RenderObject cellObject = null;

			ColumnCell rs = columns[i];

			// The first column of each split starts a new group cell: an area stacking left to
			// right, with the expand glyph indented by Level glyph widths, then the group text.
			if (lastSplit < rs.SplitIndex)
			{
				groupArea = new RenderArea();
				groupArea.Stacking = StackingRulesEnum.BlockLeftToRight;

				string imageKey = string.Empty;
				if (groupRow.RowType == RowTypeEnum.ExpandedGroupRow || groupRow.RowType == RowTypeEnum.CollapsedGroupRow)
				{
					// Level
					RenderImage RI = new RenderImage();
                    
                    imageKey = (groupRow.RowType == RowTypeEnum.ExpandedGroupRow) ? GroupOpenedKey : GroupClosedKey;
					RI.ImagePath = SuppressGroupText ? string.Empty : imageKey;
					if (groupRow.Level > 0)
					{
						RI.Style.Padding.Left = PixelsToUnit(groupRow.Level * view.ExpandGlyphSize.Width);
					}
					groupArea.Children.Add(RI);
				}

				groupView = Grid.Splits[rs.SplitIndex] as GroupByView;
				groupStyle = groupView.ResolveGroupCellStyle(groupRow, row, groupDisplayColumn, true, null);
				// Aggregates start from a copy of the group style, so changing their alignment
				// does not alter the group text.
				aggregateStyle = new Style(groupStyle);
				cellObject = CreateCellObject(groupStyle, groupText, 0, groupArea, SuppressGroupText ? imageKey : string.Empty);

				groupCell = i;
				hasAggregate = false;
			}

			lastSplit = rs.SplitIndex;
			C1DisplayColumn cf = groupView.DisplayColumns[rs.ColumnIndex];

			// Aggregate columns show the group's aggregate value, right-aligned when it is
			// numeric.
			if (cf.DataColumn.Aggregate != AggregateEnum.None)
			{
				string s = groupView.GetData(row, cf, -1).ToString();
				aggregateStyle.HorizontalAlignment = ValueHelper.IsNumeric(s) ? AlignHorzEnum.Far : AlignHorzEnum.Near;

				IStyleOwner rt = null;

				if (groupArea != null)
				{
					rt = groupArea;
				}
				else
				{
					rt = table.Cells[renderRow, i];
				}

				ApplyGridLines(rs, rt, true);
                cellObject = CreateCellObject(aggregateStyle, s, rs.PercentWidth, rt, rs.ExpandKey);

				hasAggregate = true;
			}
			else
			{
				// Columns without aggregates widen the group cell until an aggregate has been seen
				// in this split; after that, they only drop the group cell's right grid line. The
				// group cell's own column just gets its grid lines.
				if (groupCell != -1 && i > groupCell && hasAggregate == false)
				{
					table.Cells[renderRow, groupCell].SpanCols = table.Cells[renderRow, groupCell].SpanCols + 1;
				}
                else if (groupCell != -1 && i > groupCell && hasAggregate == true)
				{
                    table.Cells[renderRow, groupCell].Style.GridLines.Right = LineDef.Empty;
                }
                else
                {
                    ApplyGridLines(rs, table.Cells[renderRow, groupCell], true);
                }
			}

			if (groupArea != null)
			{
				if (cellObject != null)
				{
					groupArea.Children.Add(cellObject);
	                // The group text fills the width left after the glyph.
	                cellObject.Width = "parent.width-prev.width";
				}

                table.Cells[renderRow, i].RenderObject = groupArea;
            }
			else
            {
                table.Cells[renderRow, i].RenderObject = cellObject;
            }
		} // for
	} // void RenderGroupRow(RenderTable, GroupRow, GroupByView, int, int)

	// 
	//  Renders the group by area above the grid
	// 
	private void RenderGroupByArea(RenderTable table)
	{
		if (Grid.GroupByAreaVisible == false)
		{
			return;
		}

		// Drawn at the start of the output, or every time when grid headers repeat, and only in
		// the rendering pass.
		if ((currentRow == 1) || PrintOptions.RepeatGridHeader)
		{
			if (isRendering)
			{
				// The scroll bar width, in document units, serves as the spacing step between
				// heading boxes.
				int scrWidth = PixelsToDocument(SystemInformation.VerticalScrollBarWidth);
				ColumnCell fc = columns[0];
				int fcIndex = fc.SplitIndex;
				GroupByView groupView = Grid.Splits[fcIndex] as GroupByView;

				RenderArea area = new RenderArea(document);
				area.Stacking = StackingRulesEnum.BlockLeftToRight;
				area.Name = "GroupByArea";
				table.Rows[renderRow].Height = new Unit(PixelsToDocument(groupView.GroupPanelRect.Height), UnitTypeEnum.Document);
				area.Style.BackColor = groupView.GroupStyle.BackColor;
				table.Cells[renderRow, 0].RenderObject = area;
				table.Cells[renderRow, 0].SpanCols = columns.Count;

				int offsetLeft = 0;
				fcIndex = columns[0].SplitIndex;
				groupView = Grid.Splits[fcIndex] as GroupByView;
				// With nothing grouped, the area shows GroupByCaption. Otherwise each grouped
				// column's heading box is drawn one step lower and further right than the previous
				// one, joined to it by an L-shaped connector.
				if (Grid.groupedColumns.Count == 0)
				{
					RenderObject captionObject = CreateCellObject(groupView.GroupStyle, Grid.GroupByCaption, 100, area, EmptyText);
					captionObject.SplitHorzBehavior = SplitBehaviorEnum.SplitIfNeeded;
					captionObject.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Left;
					area.Children.Add(captionObject);
				}
				else
				{
					int border = PixelsToDocument(6);
					int prevHeight = 0;
					int nextLeft = 0;
					Point oldPoint = Point.Empty;

					// connector lines between the grouped column headings
					for (int i = 0; i < Grid.groupedColumns.Count; i++)
					{
						// Connector example with heading height 40: moreH is 40 - 41/4 = 30, and
						// the connector is 30 - 20 = 10 units high and two scroll bar widths wide.
						// It starts at the previous box's bottom, one scroll bar width in from
						// that box's right edge.
						if (prevHeight != 0)
						{
							int moreH = prevHeight - (prevHeight + 1) / 4;
							RenderText connector = new RenderText(document);
							Rectangle rect = new Rectangle(oldPoint.X, oldPoint.Y, scrWidth * 2, moreH - prevHeight / 2);
							connector.Height = new Unit(rect.Height, UnitTypeEnum.Document);
							connector.Width = new Unit(rect.Width, UnitTypeEnum.Document);
							connector.X = new Unit(rect.Left, UnitTypeEnum.Document);
							connector.Y = new Unit(rect.Top, UnitTypeEnum.Document);
							connector.Text = string.Empty;
							connector.Style.Borders.All = LineDef.Empty;
							connector.Style.Borders.Bottom = LineDef.Default;
							connector.Style.Borders.Left = LineDef.Default;
							area.Children.Add(connector);
							nextLeft = rect.X + rect.Width;
						}

						C1DataColumn col = Grid.groupedColumns[i];
						C1DisplayColumn dispCol = groupView.DisplayColumns[col];
						RenderObject text = CreateCellObject(dispCol.HeadingStyle, dispCol.DataColumn.Caption, 0, area, (string)null);
						Rectangle r = Grid.GetHeadingRect(i);
						Rectangle r2 = new Rectangle(PixelsToDocument(r.X), PixelsToDocument(r.Y), PixelsToDocument(r.Width), PixelsToDocument(r.Height));
						// The first box sits one scroll bar width from the left; later boxes start
						// at the connector's right end.
						if (nextLeft == 0)
						{
							r2.X = offsetLeft + scrWidth + i * (r2.Width + scrWidth);
						}
						else
						{
							r2.X = nextLeft;
						}
						prevHeight = r2.Height;
						text.Height = new Unit(r2.Height, UnitTypeEnum.Document);
						text.Width = new Unit(r2.Width, UnitTypeEnum.Document);
						text.X = new Unit(r2.Left, UnitTypeEnum.Document);
						text.Y = new Unit(border, UnitTypeEnum.Document);
						oldPoint.X = r2.Right - scrWidth;
						oldPoint.Y = border + prevHeight;
						// Each following box is lowered by half the previous box's height.
						border += prevHeight / 2;
						area.Children.Add(text);
					}
				}
				renderRow = renderRow + 1;
			}
		}
	} // void RenderGroupByArea(RenderTable)

	/// <summary>
	/// Sends each non-multi-line view to its own renderer; the multi-line views are handled by the
	/// callers.
	/// </summary>
	private void RenderView(RenderTable table)
	{
		switch (Grid.DataView)
		{
			case DataViewEnum.Normal:
				RenderNormal(table);
				break;
			case DataViewEnum.Hierarchical:
				RenderHierarchical(table);
				break;
			case DataViewEnum.GroupBy:
				RenderGroupBy(table);
				break;
			case DataViewEnum.Form:
				RenderForm(table);
				break;
			case DataViewEnum.Inverted:
				RenderInverted(table);
				break;
		}
	}

	/// <summary>
	/// Clears the left grid line when the column has no left divider, unless keepLeft is set. It
	/// clears top lines, and bottom lines where Row differs from LastRow, when the grid has no row
	/// dividers, and clears every line when grid lines are off.
	/// </summary>
	private void ApplyGridLines(ColumnCell column, IStyleOwner owner, bool keepLeft = false)
	{
		if (column.HasLeftDivider == false && keepLeft == false)
		{
			owner.Style.GridLines.Left = LineDef.Empty;
		}

        if (Grid.RowDivider.Style == LineStyleEnum.None)
        {
            owner.Style.GridLines.Top = LineDef.Empty;
            if (owner is TableCell)
            {
                TableCell cell = (TableCell)owner;
                if (cell.Row != cell.LastRow)
                {
                    owner.Style.GridLines.Bottom = LineDef.Empty;
                }
            }
        }

		// Apply lines property
        if (PrintOptions.GridLines == PrintInfo.GridLinesEnum.None)
		{
			owner.Style.GridLines.All = LineDef.Empty;
		}
	}   // void ApplyGridLines(ColumnCell, IStyleOwner)

	/// <summary>
	/// Adds the child grid row when the previous row opened it, spanning all columns, sized to its
	/// content and allowed to split across pages.
	/// </summary>
	private void RenderChildGrid(RenderTable table)
	{
		if (printChildGrid)
		{
			// The nested builder measures with its own Graphics and is disposed once its table has
			// been placed in this document.
			using (PrintDocumentBuilder childBuilder = new PrintDocumentBuilder(Grid.ChildGrid))
			{
				table.Cells[renderRow, 0].RenderObject = childBuilder.CreateChildTable(document);
			}

			table.Cells[renderRow, 0].SpanCols = columns.Count;
			table.Rows[renderRow].Height = Unit.Auto;
			table.Rows[renderRow].SplitBehavior = SplitBehaviorEnum.SplitIfNeeded;

			renderRow = renderRow + 1;
		}
	}

	/// <summary>
	/// Prints the Normal view: caption, split captions and headings, then one table row per grid
	/// row with merge spans applied, an expand glyph column when child grids exist, and the child
	/// grid under the current row when it is open. Footers come last.
	/// </summary>
	private void RenderNormal(RenderTable table)
	{
		C1.Win.GaldaTia.BaseGrid.View view = Grid.viewManager.ActiveView;
		RenderGridCaption(table);
		RenderSplitCaptions(table);
		RenderColumnHeaders(table);
		MarkPageHeaderRows(table);

		int total = 0;
		for (int i = 0; i < rowCount; i++)
		{
			// Called before each row, so the child grid opened by the previous row prints directly
			// beneath it.
			RenderChildGrid(table);

			int rsHeight = PixelsToDocument(view.GetRowHeight(i));
			int dht = MeasureRowHeight(i);

			if (fixedRowHeight >= 0)
			{
				if (rsHeight < dht)
				{
					rsHeight = dht;
				}

				if (fixedRowHeight > 0 && rsHeight > fixedRowHeight)
				{
					rsHeight = fixedRowHeight;
				}
			}

			if (isRendering)
			{
				if (PrintOptions.RowCanSplit)
				{
					table.Rows[renderRow].SplitBehavior = SplitBehaviorEnum.SplitIfNeeded;
				}

				if (PrintOptions.VarRowHeight != PrintInfo.RowHeightEnum.LikeGrid)
				{
					table.Rows[renderRow].Height = new Unit(rsHeight, UnitTypeEnum.Document);
				}

				for (int j = 0; j < columns.Count; j++)
				{
					ColumnCell rs = columns[j];
					CellSpan sr = (CellSpan)mergeSpans.GetValue(i, j);

                    if(sr.RowSpan != 0)
                    {
					    C1DisplayColumn cdc = Grid.Splits[rs.SplitIndex].DisplayColumns[rs.ColumnIndex];
					    PresentationEnum dcp = cdc.DataColumn.ValueItems.Presentation;

					    Style cds = rs.CellStyle;
					    string h = rs.ExpandKey;

					    // With child grids, the first column carries the expand glyph: opened for
					    // the current row when the child grid is open, closed otherwise. This also
					    // decides whether the next RenderChildGrid call prints.
					    if (j == 0 && hasChildGrid)
					    {
						    printChildGrid = Grid.Splits[0].childGridOpen && i == view.CurrentRow;

						    if (printChildGrid)
						    {
							    h = GroupOpenedKey;
						    }
						    else
						    {
							    h = GroupClosedKey;
						    }

						    currentCell = table.Cells[renderRow, 0];
						    ApplyGridLines(rs, currentCell);
						    currentCell.RenderObject = CreateCellObject(cds, rs.Text, rs.PercentWidth, currentCell, h);
					    }
					    else
					    {
						    string j2;
						    j2 = rs.HasText ? rs.Text : EmptyText;

						    if (cdc.OwnerDraw)
						    {
							    Image img = CreateOwnerDrawImage(DocumentToPixels(rs.PixelWidth), DocumentToPixels(rsHeight), 0, i, j, j2, cds, cdc);

							    if (img != null)
							    {
								    cds.ForegroundImage = img;
								    j2 = EmptyText;
							    }
						    }
						    else if (dcp == PresentationEnum.RadioButton)
						    {
							    j2 = cdc.DataColumn.ValueItems.getValue(j2);
							    Image img = CreateRadioButtonImage(DocumentToPixels(rs.PixelWidth), DocumentToPixels(rsHeight), j2, cds, cdc);

							    if (img != null)
							    {
								    cds.ForegroundImage = img;
								    j2 = EmptyText;
							    }
						    }

						    currentCell = table.Cells[renderRow, j];
						    ApplyGridLines(rs, currentCell);
                            currentCell.RenderObject = CreateCellObject(cds, j2, rs.PercentWidth, currentCell, rs.ExpandKey);
					    }

					    // A merged cell spans the rows counted by ApplyMergeSpans, and uses Copy
					    // as its vertical split behavior.
					    if (sr.RowSpan > 1)
					    {
						    table.Cells[renderRow, j].SpanRows = sr.RowSpan;
						    table.Cells[renderRow, j].VertSplitBehavior = CellSplitBehaviorEnum.Copy;
					    }
					}
				}   // column loop
			}
			total = total + rsHeight; // vertical position

			RowsPrinted = i; // this row completed (only for display progress)
			renderRow = renderRow + 1; // next rendering row.
		}

		// After the loop come the last row's child grid and then the footers.
		RenderChildGrid(table);
		RenderColumnFooters(table);
	}

	/// <summary>
	/// Prints the Hierarchical view like the Normal one, without child grids. Merge spans come from
	/// the first pass, and cells the view reports as hidden print empty.
	/// </summary>
	private void RenderHierarchical(RenderTable table)
	{
		HierarchicalView da = Grid.viewManager.ActiveView as HierarchicalView;
		if (da != null)
		{
			RenderGridCaption(table);
			RenderSplitCaptions(table);
			RenderColumnHeaders(table);
			MarkPageHeaderRows(table);

			int total = 0;
			for (int i = 0; i < da.Rows.Count; i++)
			{
				int rsHeight = PixelsToDocument(da.GetRowHeight(i));
				int dht = MeasureRowHeight(i);

				if (fixedRowHeight >= 0)
				{
					if (rsHeight < dht)
					{
						rsHeight = dht;
					}

					if (fixedRowHeight > 0 && rsHeight > fixedRowHeight)
					{
						rsHeight = fixedRowHeight;
					}
				}

				if (isRendering)
				{
					if (PrintOptions.RowCanSplit)
					{
						table.Rows[renderRow].SplitBehavior = SplitBehaviorEnum.SplitIfNeeded;
					}

					if (PrintOptions.VarRowHeight != PrintInfo.RowHeightEnum.LikeGrid)
					{
						table.Rows[renderRow].Height = new Unit(rsHeight, UnitTypeEnum.Document);
					}

					for (int j = 0; j < columns.Count; j++)
					{
						ColumnCell rs = columns[j];
						CellSpan sr = (CellSpan)mergeSpans.GetValue(i, j);

                        if (sr.RowSpan != 0)
                        {
						    // Cells that the view hides as merged print with empty text.
						    bool IsMergedCell = da.IsCellHidden(i, j);

						    string j2;
						    j2 = rs.HasText ? rs.Text : EmptyText;

						    if (IsMergedCell)
						    {
							    j2 = string.Empty;
						    }

						    C1DisplayColumn cdc = Grid.Splits[rs.SplitIndex].DisplayColumns[rs.ColumnIndex];
						    PresentationEnum dcp = cdc.DataColumn.ValueItems.Presentation;
						    Style cds = rs.CellStyle;

						    if (cdc.OwnerDraw)
						    {
							    Image img = CreateOwnerDrawImage(DocumentToPixels(rs.PixelWidth), DocumentToPixels(rsHeight), 0, i, j, j2, cds, cdc);

							    if (img != null)
							    {
								    cds.ForegroundImage = img;
								    j2 = EmptyText;
							    }
						    }
						    else if (dcp == PresentationEnum.RadioButton)
						    {
							    j2 = cdc.DataColumn.ValueItems.getValue(j2);
							    Image img = CreateRadioButtonImage(DocumentToPixels(rs.PixelWidth), DocumentToPixels(rsHeight), j2, cds, cdc);

							    if (img != null)
							    {
								    cds.ForegroundImage = img;
								    j2 = EmptyText;
							    }
						    }

						    currentCell = table.Cells[renderRow, j];
						    ApplyGridLines(rs, currentCell);
                            currentCell.RenderObject = CreateCellObject(cds, j2, rs.PercentWidth, currentCell, rs.ExpandKey);

						    if (sr.RowSpan > 1)
						    {
							    table.Cells[renderRow, j].SpanRows = sr.RowSpan;
						    }
						}
					}   // column loop
				}
				total = total + rsHeight; // vertical position

				RowsPrinted = i; // this row completed (only for display progress)
				renderRow = renderRow + 1; // next rendering row.
			}

			RenderColumnFooters(table);
		}
	} // void RenderHierarchical(RenderTable)

	/// <summary>
	/// Raises the grid's owner-draw print event on a metafile the size of the cell, in pixels. It
	/// returns the recorded picture only when the handler marks the event handled, and null when
	/// the column is not owner-drawn or anything fails.
	/// </summary>
	private Image CreateOwnerDrawImage(int width, int height, int split, int row, int col, string text, Style style, C1DisplayColumn column)
	{
		if (column.OwnerDraw == false)
		{
			return null;
		}

		// create drawn picture
		Graphics screen = Graphics.FromHwnd(new IntPtr(0));
		RectangleF rFrame = new RectangleF(0, 0, width, height);
		IntPtr xIntPtr = screen.GetHdc();

		try
		{
			// The metafile records into a memory stream against the screen device context. After
			// the handler has drawn into it and the recording objects are disposed, the stream is
			// read back as a new Metafile.
			MemoryStream stream = new MemoryStream();
			Metafile gfx = new Metafile(stream, xIntPtr, rFrame,
										MetafileFrameUnit.Pixel,
										EmfType.EmfPlusOnly);

			Graphics metafileGraphics = Graphics.FromImage(gfx);
			OwnerDrawCellEventArgs args = new OwnerDrawCellEventArgs(metafileGraphics, new Rectangle(0, 0, width, height),
																split, row, col, text, style, column);

			Grid.RaiseOwnerDrawCellPrint(args);

			metafileGraphics.Dispose();
			gfx.Dispose();

			stream.Flush();
			stream.Seek(0, SeekOrigin.Begin);
			Metafile result = new Metafile(stream);

			// Only a handled event yields a picture; otherwise the metafile and stream are
			// released, and the cell prints its text.
			if (args.Handled)
			{
				return result;
			}
			else
			{
				result.Dispose();
				stream.Close();
				return null;
			}
		}
		catch
		{
			// Any failure while recording means the cell gets no picture.
			return null;
		}
		finally
		{
			// The device context is released and the screen graphics disposed on every path.
			screen.ReleaseHdc(xIntPtr);
			screen.Dispose();
		}
	}

	/// <summary>
	/// Paints the radio items for the value into a screen-compatible metafile of the cell size,
	/// returning null when painting fails. The device context is released in every case.
	/// </summary>
	private Image CreateRadioButtonImage(int width, int height, string value, Style style, C1DisplayColumn column)
	{
		Graphics screen = Graphics.FromHwnd(IntPtr.Zero);
		IntPtr hdc = screen.GetHdc();

		try
		{
			Metafile metafile = new Metafile(hdc, new Rectangle(0, 0, width, height),
										MetafileFrameUnit.Pixel,
										EmfType.EmfOnly);
			using (Graphics graphics = Graphics.FromImage(metafile))
			{
				column.DataColumn.ValueItems.PaintRadioItems(graphics, value, new Rectangle(0, 0, width, height), style, false);
			}

			return metafile;
		}
		catch
		{
			return null;
		}
		finally
		{
			screen.ReleaseHdc(hdc);
			screen.Dispose();
		}
	}

	/// <summary>
	/// Collects the visible columns of the first split, or of every horizontal split when
	/// PrintHorizontalSplits is set, and sets table column widths. Only Normal, GroupBy and
	/// Hierarchical views build columns here. The others return at once, leaving the columns
	/// cleared by Initialize.
	/// </summary>
	private void BuildColumns(RenderTable table)
	{
		int leadingWidth;

		if (Grid.DataView == DataViewEnum.Normal)
		{
            hasChildGrid = Grid.Splits[0].HasChildGrid();
            if (hasChildGrid)
            {
				leadingWidth = PixelsToDocument(Grid.viewManager.ActiveView.ExpandGlyphSize.Width);
            }
            else
            {
                leadingWidth = 0;
            }
		}
		else if (Grid.DataView == DataViewEnum.GroupBy)
		{
			leadingWidth = ((GroupByView)Grid.viewManager.ActiveView).GetLeadingOffset();
		}
		else if (Grid.DataView == DataViewEnum.Hierarchical)
		{
			leadingWidth = 0;
		}
		else
		{
			return;
		}

        if (columns == null)
        {
            columns = new List<ColumnCell>();
        }
        else
        {
            columns.Clear();
        }

		// FitIntoArea scales all columns so that the leading width plus the column widths match
		// the page width.
		bool oneOnFit = Grid.PrintInfo.PageBreak == PrintInfo.PageBreaksEnum.FitIntoArea;

		int maxLen = leadingWidth;
		double relWidth = 0;
		int common = 0;
		int splits = 1;

		if (Grid.PrintInfo.PrintHorizontalSplits)
		{
			splits = Grid.Splits.ColCount;
		}

		for (int j = 0; j < splits; j++)
		{
			// GroupKey records the split index, so FindGroupEnd can find runs of columns that come
			// from one split.
			common = j;
			for (int i = 0; i < Grid.Splits[j].DisplayColumns.Count; i++)
			{
				if (Grid.Splits[j].DisplayColumns[i].Visible)
				{
					ColumnCell cell;
					cell = new ColumnCell();

					cell.SplitIndex = j;
					cell.ColumnIndex = i;
					cell.Width = Grid.Splits[j].DisplayColumns[i].Width;
					cell.IsMerged = (Grid.Splits[j].DisplayColumns[i].Merge != ColumnMergeEnum.None);
					cell.GroupKey = common;
					cell.SpanCount = 1;
					cell.ExpandKey = string.Empty;

					columns.Add(cell);

					maxLen += PixelsToDocument(cell.Width);
				}
			}
		}

		// common ends as the last split index, so this is the number of splits walked.
		splitCount = common + 1;

		// Example: page width 1000 and columns of 300, 300 and 600 units with no leading width
		// give a scale of 1000/1200, so the columns become 250, 250 and 500 units, or 25%, 25% and
		// 50%.
		if (oneOnFit)
		{
			widthScale = pageWidth * 1.0 / maxLen;
		}
		else
		{
			widthScale = 1;
		}

		relWidth = 0;

		int prevIdx = -1;

		for (int i = 0; i < columns.Count; i++)
		{
			ColumnCell s = columns[i];

			// PixelWidth holds the scaled width in document units, and PercentWidth is that width
			// as a percentage of the page width, rounded to two decimals.
			s.PixelWidth = (int)(PixelsToDocument(s.Width) * widthScale);
			s.PercentWidth = Math.Round(PixelsToDocument(s.Width) * widthScale * 100 / pageWidth, 2);

			// PercentOffset is the sum of the percentages of the preceding columns.
			s.PercentOffset = relWidth;
			relWidth += s.PercentWidth;

			// When fitting, the last column absorbs the rounding, so the widths add up to 100.
			if (oneOnFit && i == columns.Count - 1)
			{
				s.PercentWidth += 100 - relWidth;
			}

			// Auto-width tables get absolute widths such as "250doc"; other tables get
			// percentages.
			if (table.Width.IsAuto)
			{
				table.Cols[i].Width = s.PixelWidth.ToString() + DocUnit;
			}
			else
			{
				table.Cols[i].Width = new Unit(s.PercentWidth, ReferenceEnum.Self, DimensionEnum.Width);
			}

			// With OnSplit page breaks, the first column of each split is marked as a preferred
			// place for a horizontal page break.
			if (prevIdx != s.SplitIndex && PrintOptions.PageBreak == PrintInfo.PageBreaksEnum.OnSplit)
			{
				table.Cols[i].PageBreakBehavior = PageBreakBehaviorEnum.PreferredBreak;
			}

			prevIdx = s.SplitIndex;

			columns[i] = s;
		}
	} // void BuildColumns(RenderTable)

	/// <summary>
	/// Creates the merge span array, one span per row and column.
	/// Each span holds the number of rows the merge will pass.
	/// </summary>
	private void ResetMergeSpans()
	{
		// One span per row and printed column, all starting at RowSpan 1. This must follow
		// BuildColumns, because it reads columns.Count.
		mergeSpans = Array.CreateInstance(typeof(CellSpan), rowCount, columns.Count);

		for (int i = 0; i < rowCount; i++)
		{
			for (int j = 0; j < columns.Count; j++)
			{
				mergeSpans.SetValue(new CellSpan(1, 0), i, j);
			}
		}
	}

	/// <summary>
	/// Refreshes every column's cell style, text, divider flag and expand key for one row, marks
	/// repeated merged values in the measuring pass, and returns the tallest wrapped text height in
	/// document units plus 1. The renderers read the refreshed ColumnCell values right after this
	/// call.
	/// </summary>
	private int MeasureRowHeight(int row)
	{
		int maxHeight = 0;

		HierarchicalView hierView = null;
		bool showIcon = true;

		if (Grid.DataView == DataViewEnum.Hierarchical)
		{
			hierView = (HierarchicalView)Grid.viewManager.ActiveView;
		}

		for (int j = 0; j < columns.Count; j++)
		{
			ColumnCell e = columns[j];
			C1DisplayColumn f = Grid.Splits[e.SplitIndex].DisplayColumns[e.ColumnIndex];
			e.CellStyle = Grid.Splits[e.SplitIndex].GetCellStyle(row, f, PrintOptions.ShowSelection == false, false);
			e.CellStyle.Font = (Font)GetFont(e.CellStyle.Font);

			// previousText is this column's text from the row measured just before, because
			// columns carries it between calls. Merging compares against it.
			string previousText = e.Text;
			e.Text = (Grid.Splits[e.SplitIndex].GetData(row, f, -1)).ToString();
            int Len;
            int Height;

			if (Grid.DataView == DataViewEnum.Hierarchical)
			{
				bool expandState = false;
				bool canExpand = hierView.CanExpandCellState(row, j, out expandState);

				// true if cell print icon
				e.IsMerged = (e.IsMerged || f.DataColumn.Level == 0);

				bool rowLeaf = hierView.IsRowLeaf(row);

				// The first column of an expandable leaf row shows the expand glyph on the near
				// side of its text.
				if (j == 0 && canExpand && rowLeaf)
				{
					e.CellStyle.ForeGroundPicturePosition = ForeGroundPicturePositionEnum.Near;
					e.ExpandKey = (expandState ? GroupClosedKey : GroupOpenedKey);
					showIcon = true;
				}

				// A repeated value in a merged or level-0 column hides the glyph when the row is
				// not a leaf or the column merges.
				if (e.IsMerged && previousText == e.Text && (rowLeaf == false || (f.Merge != ColumnMergeEnum.None)))
				{
					e.ExpandKey = EmptyText;
					showIcon = false;
				}
			}
			else
			{
				showIcon = false;
			}

			// The first column always has a left divider; the others take it from the column to
			// their left.
			if (e.ColumnIndex == 0)
			{
				e.HasLeftDivider = true;
			}
			else
			{
				e.HasLeftDivider = Grid.Splits[e.SplitIndex].DisplayColumns[e.ColumnIndex - 1].ColumnDivider.Style != LineStyleEnum.None;
			}

			// e.Text and e.CellStyle are passed by ref, so FormatCellValue updates the copy
			// directly, before it is stored back into columns.
			FormatCellValue(f, ref e.Text, ref e.CellStyle);

			// In the measuring pass, a repeated merged value with no glyph, not directly below a
			// group row, gets RowSpan 0. ApplyMergeSpans later folds it into the span of the first
			// row of its run.
			if (e.IsMerged && previousText == e.Text && (isRendering == false && showIcon == false) && FollowsGroupRow(row) == false)
			{
				CellSpan sr = (CellSpan)mergeSpans.GetValue(row, j);
				sr.RowSpan = 0;
				mergeSpans.SetValue(sr, row, j);
			}
			else
			{
				e.HasText = true;
			}

			columns[j] = e;

			// The wrap width is the column's share of the page; for example, 25% of 1000 units
			// measures the text within 250 units.
			Len = (int)(pageWidth * e.PercentWidth / 100);

			Height = PixelsToDocument(MeasureTextHeight(e.Text, e.CellStyle.Font, Len));

			if (Height > maxHeight)
			{
				maxHeight = Height;
			}
		}

        // A row stays at least one unit shorter than the page space left after headers. For
        // example, a page of 1000, headers of 200 and text of 900 give 799, returned as 800.
        if (maxHeight >= pageHeight - GetHeadersHeight())
        {
            maxHeight = pageHeight - GetHeadersHeight() - 1;
		}

		return maxHeight + 1;
	}

	/// <summary>
	/// Stores each column's caption and heading style into columns and returns the tallest wrapped
	/// caption in pixels plus 1; RenderColumnHeaders converts the result to document units.
	/// </summary>
	private int MeasureHeaderHeight()
	{
		int maxHeight = 0;

		for (int i = 0; i < columns.Count; i++)
		{
			ColumnCell h = columns[i];
			C1DisplayColumn displayColumn = Grid.Splits[h.SplitIndex].DisplayColumns[h.ColumnIndex];
			h.CellStyle = Grid.Splits[h.SplitIndex].GetHeadingStyle(displayColumn);
			h.CellStyle.Font = (Font)GetFont(h.CellStyle.Font);
			h.Text = Grid.Splits[h.SplitIndex].DisplayColumns[h.ColumnIndex].DataColumn.Caption;
			columns[i] = h;

			int len = (int)(pageWidth * h.PercentWidth / 100);

			int height = MeasureTextHeight(h.Text, h.CellStyle.Font, len);

			if (height > maxHeight)
			{
				maxHeight = height;
			}
		}

		return maxHeight + 1;
	}

	/// <summary>
	/// Computes the row spans of the merged cells in a range of rows.
	/// </summary>
	private void ApplyMergeSpans(int firstRow, int lastRow)
	{
		// Walks each column from the last row up, counting zero-span rows and adding the count to
		// the next RowSpan of 1 above them. Example: 1, 0, 0, 1 becomes 3, 0, 0, 1. Zero spans
		// above the first row of the range are not folded into any span.
		for (int i = 0; i < columns.Count; i++)
		{
			int Len = 0;
			for (int j = lastRow; j >= firstRow; j--)
			{
				CellSpan sr = (CellSpan)mergeSpans.GetValue(j, i);

				if (sr.RowSpan == 1)
				{
					sr.RowSpan = sr.RowSpan + Len;
					mergeSpans.SetValue(sr, j, i);

					Len = 0;
				}
				else
				{
					Len += 1;
				}
			}
		}
	}

	/// <summary>
	/// True when the row directly above is a group row of a group-by view.
	/// </summary>
	private bool FollowsGroupRow(int row)
	{
		// Keeps a merge run from crossing a group row: the first data row after a group row always
		// keeps its own text.
		GroupByView view = Grid.viewManager.ActiveView as GroupByView;
		return Grid.DataView == DataViewEnum.GroupBy && view != null && row > 0 && view.Rows[row - 1] is GroupRow;
	}

	/// <summary>
	/// Resets the merge spans of a specific row.
	/// </summary>
	private void ResetMergeRow(int row)
	{
		// Sets every column of one row back to a span of 1.
		for (int i = 0; i < columns.Count; i++)
		{
			CellSpan span = (CellSpan)mergeSpans.GetValue(row, i);
			span.RowSpan = 1;
			mergeSpans.SetValue(span, row, i);
		}
	}

	/// <summary>
	/// Builds a child grid's table into the parent's document, running the same one or two passes
	/// as BuildDocument but without page settings, headers or footers. The table is auto-sized and
	/// may split vertically.
	/// </summary>
	private RenderTable CreateChildTable(C1PrintDocument doc)
	{
		document = doc;
		Initialize();

		isRendering = NeedsTwoPasses() == false;
		singlePass = isRendering;

        Grid.viewManager.SetActiveView((Split)Grid.Splits[0]);

		RenderTable table = CreateRenderTable();
		table.SplitVertBehavior = SplitBehaviorEnum.SplitIfNeeded;
		// Child tables are always fitted to the available width; the setting is written into the
		// child grid's PrintInfo.
		PrintOptions.PageBreak = PrintInfo.PageBreaksEnum.FitIntoArea;

		BuildColumns(table);
		ResetMergeSpans();

		table.Width = Unit.Auto;

		// The child caption is cleared so RenderGridCaption adds no row, and it is restored after
		// rendering.
		string caption = Grid.Caption;
		Grid.Caption = string.Empty;
        
		int passes = isRendering ? 1 : 2;
		for (int i = 1; i <= passes; i++)
		{
			if (isRendering)
			{
				ResetCounters();
				ApplyMergeSpans(0, rowCount - 1);
			}

			switch (Grid.DataView)
			{
				case DataViewEnum.Inverted:
				case DataViewEnum.Form:
				case DataViewEnum.GroupBy:
				case DataViewEnum.Hierarchical:
				case DataViewEnum.Normal:
					RenderView(table);
					break;
				case DataViewEnum.MultipleLines:
				case DataViewEnum.MultipleLinesFixed:
					isMultipleLines = true;
					RenderMultipleLines(table);
					break;
			}

			totalRows = currentRow;
			isRendering = true;
		}

		Grid.Caption = caption;

		return table;
	}
#endregion
#region Sorting interfaces --------------------------------------------------
	/// <summary>
	/// Orders columns by ascending right edge (PixelWidth) for RenderMultipleLines.
	/// </summary>
	private class PixelWidthComparer : IComparer<ColumnCell>
	{
		int IComparer<ColumnCell>.Compare(ColumnCell a, ColumnCell b)
		{
			return a.PixelWidth - b.PixelWidth;
		}
	}

	/// <summary>
	/// Orders columns by ascending display column index.
	/// </summary>
	private class ColumnIndexComparer : IComparer<ColumnCell>
	{
		int IComparer<ColumnCell>.Compare(ColumnCell a, ColumnCell b)
		{
			return a.ColumnIndex - b.ColumnIndex;
		}
	}
#endregion
#region Nested types --------------------------------------------------------
	/// <summary>
	/// A RowSpan of 1 is an ordinary cell, 0 is a cell covered by a merge above, and more than 1 is
	/// the number of rows a merged cell covers.
	/// </summary>
	private struct CellSpan
	{
		public int RowSpan;
		public int ColumnSlot;

		public CellSpan(int rowSpan, int columnSlot)
		{
			RowSpan = rowSpan;
			ColumnSlot = columnSlot;
		}
	}

	private enum PhaseKind
	{
		First = 0,
		Second = 1,
		Third = 2
	}

	private enum RowKind
	{
		Step0 = 0,
		Step1 = 1,
		Step2 = 2,
		Step3 = 3,
		Step4 = 4,
		Step5 = 5,
		Step6 = 6,
		Step7 = 7,
		Step8 = 8,
		Step9 = 9
	}

	/// <summary>
	/// Data for one printed column, copied by value. Text, CellStyle, HasText, HasLeftDivider and
	/// ExpandKey are refreshed for each row by MeasureRowHeight; the rest are set by BuildColumns
	/// or RenderMultipleLines.
	/// </summary>
	private struct ColumnCell
	{
		public int SplitIndex;
		public int ColumnIndex;
		public int Width;
		public double PercentWidth;
		public double PercentOffset;
		public int PixelWidth;
		public int GroupKey;
		public string Text;
		public Style CellStyle;
		public string ExpandKey;
		public bool IsMerged;
		public bool HasText;
		public bool HasLeftDivider;
		public int SpanCount;
	}
#endregion
}
