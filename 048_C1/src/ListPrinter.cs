/*
 * Turns a grid's rows, captions, headers and footers into one print document built around a single
 * render table, with optional page header and footer areas. The constructor measures the printable
 * page and prepares checkbox images and the three-part header and footer text. BuildDocument then
 * resets state, creates the table, lays out the columns, sizes the cell-span matrix and walks the
 * rows once or twice. When two passes are needed, the first only measures rows and marks repeated
 * values in fixed columns, MergeCellSpans turns those marks into vertical spans, and the second
 * pass writes every cell. The methods share the columns list, the currentRow cursor, the cellSpans
 * matrix and the isFinalPass flag, so they must run in that order on one instance; progress goes
 * through the ProcessedRow setter, which can end a build by throwing when the user cancels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using C1.TalreNex;

/// <summary>
/// One instance can build more than once: BuildDocument reinitializes the shared fields and clears
/// the document made on its first call instead of creating a new one.
/// </summary>
internal class ListPrinter
{
    /// <summary>
    /// Source of the splits, display columns, styles, captions and cell text that are printed.
    /// </summary>
    internal C1.Win.CybeLor.CybeLor Grid;

    /// <summary>
    /// Print options read throughout; NormalizeSettings and BuildTable also write values back into
    /// this object, so those changes outlast a build.
    /// </summary>
    internal C1.Win.CybeLor.PrintInfo PrintSettings;

    /// <summary>
    /// Created by the first BuildDocument call and cleared by later ones; BuildTable replaces it
    /// with the caller's document.
    /// </summary>
    private C1.TalreNex.C1PrintDocument document;

    /// <summary>
    /// Last table cell written; the page header and footer builders also pass it to
    /// CreateCellObject as the owner.
    /// </summary>
    private C1.TalreNex.TableCell currentCell;

    /// <summary>
    /// Index of the next table row to fill. Every caption, header, data and footer row advances it,
    /// and ResetPaging puts it back to 0 before the final pass.
    /// </summary>
    private int currentRow;

    private int processedRow;

    /// <summary>
    /// When true, PreparePageText maps the per-direction page tokens onto the plain page tokens
    /// instead of inserting numbers.
    /// </summary>
    private bool multiLineMode;

    /// <summary>
    /// These three flags tell MarkRepeatingHeaderRows which leading rows exist, so it can leave out
    /// the ones whose repeat option is off.
    /// </summary>
    private bool splitCaptionAdded;

    private bool gridCaptionAdded;

    private bool columnHeadersAdded = true;

    /// <summary>
    /// Row count read from the grid in Initialize; it bounds the row loops and the first dimension
    /// of cellSpans.
    /// </summary>
    private int rowCount;

    /// <summary>
    /// Printable width and height in document units, paper size less margins, set once in the
    /// constructor.
    /// </summary>
    private int pageHeight;

    private int pageWidth;

    /// <summary>
    /// Row height rule: -1 keeps grid heights (LikeGrid), 0 grows rows to fit their text without a
    /// cap, and a positive value is the cap in document units.
    /// </summary>
    private int maxRowHeight;

    /// <summary>
    /// Zeroed by Initialize; BuildDocument sets both afterwards from the print settings, while
    /// BuildTable leaves them at zero.
    /// </summary>
    private int pageHeaderHeight;

    private int pageFooterHeight;

    /// <summary>
    /// One entry per printed column in table order, also caching the style and text of the row
    /// being measured.
    /// </summary>
    private List<ColumnInfo> columns;

    private System.Drawing.Image checkedImage;

    private System.Drawing.Image uncheckedImage;

    private System.Drawing.Image groupClosedImage;

    private System.Drawing.Image groupOpenedImage;

    /// <summary>
    /// Text layout used by MeasureHeight and MeasureWidth; Initialize rebuilds it so the NoWrap
    /// flag follows the current wrap setting.
    /// </summary>
    private StringFormat measureFormat;

    private C1.Win.GaldaTia.C1PrintProgress progress;

    /// <summary>
    /// Screen device context used to read the screen DPI and to measure text; the finalizer
    /// disposes it.
    /// </summary>
    private Graphics screenGraphics;

    /// <summary>
    /// Page counters inserted into header and footer text by PreparePageText in the Normal view.
    /// </summary>
    private int verticalPage = 1;

    private int verticalPageCount;

    private int horizontalPage = 1;

    private int horizontalPageCount;

    /// <summary>
    /// Highest DataColumn level among merged columns, recorded as a side effect of
    /// HasMergedColumns.
    /// </summary>
    private int maxLevel;

    private int printerDpi;

    private int screenDpi;

    /// <summary>
    /// Left, center and right parts of the header and footer text, split once in the constructor.
    /// </summary>
    private string[] headerParts;

    private string[] footerParts;

    /// <summary>
    /// False only during the measuring pass of a two-pass build; set to true at the end of every
    /// pass, so after one build it stays true.
    /// </summary>
    private bool isFinalPass = true;

    private bool singlePass = true;

    /// <summary>
    /// Counter for NextName; it is not reset by Initialize, so names keep increasing across builds.
    /// </summary>
    private int nameCounter;

    /// <summary>
    /// The tokens are two-character sequences, a backslash followed by a letter, not control
    /// characters; the letter's case matters, so \p and \P are different tokens.
    /// </summary>
    private const string TabToken = "\\t";

    private const string PageNoToken = "\\p";

    private const string PageCountToken = "\\P";

    private const string PageXToken = "\\s";

    private const string PageXCountToken = "\\S";

    private const string PageYToken = "\\g";

    private const string PageYCountToken = "\\G";

    private const string ParentWidthSuffix = "%parent.width";

    private const string ParentTopPrefix = "0%parent.top";

    private const string EmptyText = "";

    private const string DocumentUnitSuffix = "doc";

    /// <summary>
    /// These key strings serve both as marker text produced by ApplyValueItems and as names of
    /// images in the document dictionary.
    /// </summary>
    private const string GroupOpenedKey = ".GroupOpened.";

    private const string GroupClosedKey = ".GroupClosed.";

    private const string UncheckedKey = ".Unchecked.";

    private const string CheckedKey = ".Checked.";

    /// <summary>
    /// A rowCount by columns.Count matrix of CellSpan values, indexed as (row, column).
    /// </summary>
    private Array cellSpans;

    private int passCount;

    private int currentPass;

    /// <summary>
    /// Ratio applied to column widths; below 1 when FitIntoArea shrinks the grid to the page width.
    /// </summary>
    private double scale = 1.0;

    /// <summary>
    /// Orders columns by Position; subtraction is enough because positions are small non-negative
    /// document widths.
    /// </summary>
    private class ColumnPositionComparer : IComparer<ColumnInfo>
    {
        int IComparer<ColumnInfo>.Compare(ColumnInfo x, ColumnInfo y)
        {
            return x.Position - y.Position;
        }
    }

    /// <summary>
    /// Restores grid order after sorting by position, as RenderMultipleLines does.
    /// </summary>
    private class ColumnIndexComparer : IComparer<ColumnInfo>
    {
        int IComparer<ColumnInfo>.Compare(ColumnInfo x, ColumnInfo y)
        {
            return x.ColumnIndex - y.ColumnIndex;
        }
    }

    /// <summary>
    /// RowSpan is 1 for an ordinary cell, 0 for a cell covered by the one above it, and, after
    /// MergeCellSpans, the number of rows a cell covers.
    /// </summary>
    private struct CellSpan
    {
        public int RowSpan;

        public int Tag;

        public CellSpan(int rowSpan, int tag)
        {
            this.RowSpan = rowSpan;
            this.Tag = tag;
        }
    }

    private enum SortMode
    {
        None,
        Ascending,
        Descending
    }

    private enum ColumnPart
    {
        Index,
        Width,
        Height,
        Span,
        Offset,
        Left,
        Right,
        Top,
        Bottom,
        Padding
    }

    /// <summary>
    /// Because this is a struct, a copy read from the columns list must be stored back by index, as
    /// every layout and measuring loop does.
    /// </summary>
    private struct ColumnInfo
    {
        /// <summary>
        /// In the multi-line layout this holds the display column's sub-line rather than a split
        /// index.
        /// </summary>
        public int SplitIndex;

        public int ColumnIndex;

        public int ColumnWidth;

        public double WidthPercent;

        public double LeftPercent;

        /// <summary>
        /// Normal view: the column's scaled width in document units. Multi-line view: the right
        /// edge of the column within its sub-line.
        /// </summary>
        public int Position;

        /// <summary>
        /// Index of the split the column came from; FindNextGroupStart groups columns by it.
        /// </summary>
        public int RowGroup;

        /// <summary>
        /// Cached by ComputeRowHeight or ComputeHeaderHeight for the row or header being handled.
        /// </summary>
        public string Text;

        public C1.Win.CybeLor.Style Style;

        /// <summary>
        /// Image key handed to CreateCellObject; LayoutColumns sets it empty.
        /// </summary>
        public string Suffix;

        /// <summary>
        /// Taken from DrawBorder; only such columns may merge equal values down the page.
        /// </summary>
        public bool IsFixed;

        /// <summary>
        /// Set once a cell's text is kept; RenderNormalRows prints an empty string for columns
        /// where it is still false.
        /// </summary>
        public bool IsChanged;

        public bool HasDivider;

        /// <summary>
        /// Number of table columns the cell covers; 1 in the Normal view, computed from edge
        /// positions in the multi-line view.
        /// </summary>
        public int SpanCount;
    }

    /// <summary>
    /// Uses the grid's own print settings.
    /// </summary>
    public ListPrinter(C1.Win.CybeLor.CybeLor grid)
        : this(grid, grid.PrintInfo)
    {
    }

    /// <summary>
    /// Reads screen and printer DPI, builds the checkbox images and header parts, then works out
    /// the printable page size in document units.
    /// </summary>
    private ListPrinter(C1.Win.CybeLor.CybeLor grid, C1.Win.CybeLor.PrintInfo printInfo)
    {
        Grid = grid;
        PrintSettings = printInfo;
        if (screenGraphics == null)
        {
            // A Graphics for the desktop window handle gives the screen DPI and a surface for text
            // measurement.
            screenGraphics = Graphics.FromHwnd(IntPtr.Zero);
        }
        screenDpi = (int)screenGraphics.DpiX;
        // Printer resolution is only readable with a valid printer; otherwise the screen DPI
        // stands in.
        if (Grid.PrintInfo.PageSettings.PrinterSettings.IsValid)
        {
            printerDpi = Grid.PrintInfo.PageSettings.PrinterResolution.Y;
        }
        else
        {
            printerDpi = screenDpi;
        }
        CreateImages();
        SplitHeaderFooter();
        // Reading the paper size can throw when no usable printer is set, which sends control to
        // the A4 fallback below.
        try
        {
            // Each length converts on its own before subtracting: for Letter, 850 by 1100
            // hundredths with 100 on each margin, the width is HundredthsToDoc(850) minus
            // HundredthsToDoc(200).
            int width = HundredthsToDoc(PrintSettings.PageSettings.PaperSize.Width);
            int height = HundredthsToDoc(PrintSettings.PageSettings.PaperSize.Height);
            // The paper size is reported in portrait, so landscape swaps width and height before
            // the margins come off.
            if (PrintSettings.PageSettings.Landscape)
            {
                int swap = width;
                width = height;
                height = swap;
            }
            width -= HundredthsToDoc(PrintSettings.PageSettings.Margins.Left + PrintSettings.PageSettings.Margins.Right);
            height -= HundredthsToDoc(PrintSettings.PageSettings.Margins.Top + PrintSettings.PageSettings.Margins.Bottom);
            pageWidth = width;
            pageHeight = height;
        }
        catch
        {
            // Fallback: the A4 size from GetDefaultPaperSize less whatever margins can be read.
            System.Drawing.Printing.PaperSize defaultSize = GetDefaultPaperSize();
            // Default margins stand in when the margins cannot be read either.
            System.Drawing.Printing.Margins margins;
            try
            {
                margins = PrintSettings.PageSettings.Margins;
            }
            catch
            {
                // A new Margins has 100 hundredths of an inch on each side.
                margins = new System.Drawing.Printing.Margins();
            }
            pageWidth = HundredthsToDoc(defaultSize.Width - margins.Left - margins.Right);
            pageHeight = HundredthsToDoc(defaultSize.Height - margins.Top - margins.Bottom);
        }
    }

    ~ListPrinter()
    {
        // Releases the screen Graphics made in the constructor.
        screenGraphics.Dispose();
    }

    /// <summary>
    /// Clears per-build state without creating a document.
    /// </summary>
    public void Reset()
    {
        Initialize();
    }

    /// <summary>
    /// Builds and returns the print document. When the finished table has more columns or rows than
    /// maxColumns or maxRows, the extra ones are deleted and a warning box is shown. The returned
    /// document is owned by this instance and cleared by the next call.
    /// </summary>
    public C1PrintDocument BuildDocument(C1.Win.GaldaTia.C1PrintProgress printProgress, int maxColumns = int.MaxValue, int maxRows = int.MaxValue)
    {
        progress = printProgress;
        Initialize();
        // Set after Initialize, which zeroes both heights; GetFixedHeight reads them while rows
        // are measured.
        pageHeaderHeight = HundredthsToDoc(PrintSettings.PageHeaderHeight);
        pageFooterHeight = HundredthsToDoc(PrintSettings.PageFooterHeight);
        multiLineMode = Grid.DataView == C1.Win.CybeLor.DataViewEnum.MultipleLines;
        // A second pass is needed only for the cases NeedsTwoPasses checks; otherwise the single
        // pass is already the final one.
        isFinalPass = !NeedsTwoPasses();
        singlePass = isFinalPass;
        // Making the first split active lets FocusedView, read by the caption, header and height
        // code, refer to it.
        Grid.Layout.SetActiveView(Grid.Splits[0]);
        if (document == null)
        {
            document = new C1.TalreNex.C1PrintDocument();
            // ReplaceTokens reads these delimiters back from the document, so page-number tags in
            // header text are wrapped in exactly these strings.
            document.MeasurementDevice = C1.TalreNex.MeasurementDeviceEnum.Screen;
            document.TagOpenParen = "@@@[";
            document.TagCloseParen = "]@@@";
        }
        else
        {
            document.ClearDocument();
        }
        // Fresh page settings on every build so nothing from an earlier build's paper or margins
        // remains.
        document.PageLayout.PageSettings = new C1.TalreNex.C1PageSettings();
        AssignPageSettings(document.PageLayout.PageSettings, PrintSettings.PageSettings);
        RenderTable renderTable = CreateTable();
        renderTable.Clip = false;
        // LayoutColumns must fill columns before InitCellSpans sizes the matrix by columns.Count;
        // in the multi-line view LayoutColumns does nothing and the matrix has no columns.
        LayoutColumns(renderTable);
        InitCellSpans();
        int passes = (isFinalPass ? 1 : 2);
        SetPassCount(passes);
        // With two passes, pass 1 only measures and marks merges and pass 2 writes the cells; with
        // one pass the loop runs once in final mode.
        for (int pass = 1; pass <= passes; pass++)
        {
            SetCurrentPass(pass);
            if (isFinalPass)
            {
                // The measuring pass also moved currentRow, so paging resets to write from table
                // row 0, and the merge markers become real spans before any cell is written.
                ResetPaging();
                MergeCellSpans(0, rowCount - 1);
                document.DefaultUnit = C1.TalreNex.UnitTypeEnum.Document;
                // Header and footer are built in the final pass, after the measuring pass has
                // stored verticalPageCount for the \G token.
                if (PrintSettings.PageHeader != "" || PrintSettings.OwnerDrawPageHeader)
                {
                    document.PageLayout.Header = CreatePageHeader();
                }
                if (PrintSettings.PageFooter != "" || PrintSettings.OwnerDrawPageFooter)
                {
                    document.PageLayout.Footer = CreatePageFooter();
                }
            }
            switch (Grid.DataView)
            {
                case C1.Win.CybeLor.DataViewEnum.Normal:
                    RenderNormal(renderTable);
                    break;
                case C1.Win.CybeLor.DataViewEnum.MultipleLines:
                    // Set again here because the multi-line path assumes this flag while laying
                    // out page text.
                    multiLineMode = true;
                    RenderMultipleLines(renderTable);
                    break;
            }
            // Records the page count reached by this pass for the \G token used in the next one.
            verticalPageCount = verticalPage;
            isFinalPass = true;
        }
        // Rows and columns here include caption, header and footer rows. Example: 300 table rows
        // with maxRows 256 delete rows 256 to 299, that is 44 rows, and show the rows-only
        // message.
        if (renderTable.Cols.Count > maxColumns || renderTable.Rows.Count > maxRows)
        {
            String text = "";
            if (renderTable.Cols.Count > maxColumns && renderTable.Rows.Count > maxRows)
            {
                text = "The document contains more rows and columns than supported in the selected format. \n\nAdditional rows and columns were not saved.";
            }
            else if (renderTable.Cols.Count > maxColumns)
            {
                text = "The document contains more columns than supported in the selected format. \n\nAdditional columns were not saved.";
            }
            else if (renderTable.Rows.Count > maxRows)
            {
                text = "The document contains more rows than supported in the selected format. \n\nAdditional rows were not saved.";
            }
            if (renderTable.Cols.Count > maxColumns)
            {
                renderTable.Cols.Delete(maxColumns, renderTable.Cols.Count - maxColumns);
            }
            if (renderTable.Rows.Count > maxRows)
            {
                renderTable.Rows.Delete(maxRows, renderTable.Rows.Count - maxRows);
            }
            // The grid is the owner window of the warning, which appears after the table has been
            // trimmed.
            MessageBox.Show(Grid, text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        // The table is added to the body only now, after any trimming.
        document.Body.Children.Add(renderTable);
        return document;
    }

    /// <summary>
    /// Turns page tokens into the document's tag syntax. With "@@@[" and "]@@@", "Page \p of \P"
    /// becomes "Page @@@[PageNo]@@@ of @@@[PageCount]@@@". String.Replace compares ordinally, so \p
    /// and \P stay distinct. The tab token is not handled here because SplitByTabs has already
    /// removed it.
    /// </summary>
    public static string ReplaceTokens(C1.TalreNex.C1PrintDocument doc, string text)
    {
        string tagOpenParen = doc.TagOpenParen;
        string tagCloseParen = doc.TagCloseParen;
        text = text.Replace("\\p", $"{tagOpenParen}PageNo{tagCloseParen}");
        text = text.Replace("\\P", $"{tagOpenParen}PageCount{tagCloseParen}");
        text = text.Replace("\\s", $"{tagOpenParen}PageX{tagCloseParen}");
        text = text.Replace("\\S", $"{tagOpenParen}PageXCount{tagCloseParen}");
        text = text.Replace("\\g", $"{tagOpenParen}PageY{tagCloseParen}");
        text = text.Replace("\\G", $"{tagOpenParen}PageYCount{tagCloseParen}");
        return text;
    }

    /// <summary>
    /// Setting this after each row reports progress and checks for cancellation.
    /// </summary>
    private int ProcessedRow
    {
        get
        {
            return processedRow;
        }
        set
        {
            processedRow = value;
            if (progress != null)
            {
                String passText = "";
                if (passCount > 1)
                {
                    // The pass suffix only appears in two-pass builds, so a single-pass build
                    // shows the row text alone.
                    passText = " " + string.Format(C1.Win.CybeLor.Localization.Strings.Pass, currentPass, passCount);
                }
                // The shown row number is one-based: setting 9 reports row 10 of TotalRows.
                progress.TxtPrinting = string.Format(C1.Win.CybeLor.Localization.Strings.ProcessingRow, ProcessedRow + 1, TotalRows) + passText;
                // Pumping messages lets a click on the progress dialog's cancel button register
                // during the build.
                Application.DoEvents();
                if (progress.CancelClicked)
                {
                    // The exception leaves BuildDocument or BuildTable through the row loop, so
                    // callers must expect it when cancel is available.
                    throw new C1.Win.CybeLor.PrintCancelException();
                }
            }
        }
    }

    private void SetPassCount(int count)
    {
        passCount = count;
    }

    private void SetCurrentPass(int pass)
    {
        currentPass = pass;
    }

    private int TotalRows => rowCount;

    /// <summary>
    /// A valid printer lets the target copy everything from the source. Otherwise the paper and
    /// margins are copied by hand, all source values being in hundredths of an inch.
    /// </summary>
    private void AssignPageSettings(C1.TalreNex.C1PageSettings target, System.Drawing.Printing.PageSettings source)
    {
        if (source != null && source.PrinterSettings.IsValid)
        {
            target.AssignFrom(source);
            return;
        }
        target.UsePrinterPaperSize = false;
        System.Drawing.Printing.PaperSize paperSize = source.PaperSize;
        System.Drawing.Printing.Margins margins = source.Margins;
        bool landscape = source.Landscape;
        // A custom paper kind, or one the print library cannot look up, is described by explicit
        // width, height and margins.
        if (paperSize.Kind == System.Drawing.Printing.PaperKind.Custom || C1.TalreNex.C1PageSettings.PaperByKind(paperSize.Kind) == null)
        {
            target.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            target.LeftMargin = new C1.TalreNex.Unit((double)margins.Left, C1.TalreNex.UnitTypeEnum.InHs);
            target.TopMargin = new C1.TalreNex.Unit((double)margins.Top, C1.TalreNex.UnitTypeEnum.InHs);
            target.RightMargin = new C1.TalreNex.Unit((double)margins.Right, C1.TalreNex.UnitTypeEnum.InHs);
            target.BottomMargin = new C1.TalreNex.Unit((double)margins.Bottom, C1.TalreNex.UnitTypeEnum.InHs);
            // For custom paper the orientation is expressed by swapping width and height instead
            // of setting Landscape.
            if (landscape)
            {
                target.Height = new C1.TalreNex.Unit((double)paperSize.Width, C1.TalreNex.UnitTypeEnum.InHs);
                target.Width = new C1.TalreNex.Unit((double)paperSize.Height, C1.TalreNex.UnitTypeEnum.InHs);
            }
            else
            {
                target.Width = new C1.TalreNex.Unit((double)paperSize.Width, C1.TalreNex.UnitTypeEnum.InHs);
                target.Height = new C1.TalreNex.Unit((double)paperSize.Height, C1.TalreNex.UnitTypeEnum.InHs);
            }
        }
        else
        {
            target.Landscape = landscape;
            target.PaperKind = paperSize.Kind;
            // Margins are converted into whatever unit the known paper kind reports for its width,
            // so sizes and margins share one unit.
            C1.TalreNex.UnitTypeEnum units = target.Width.Units;
            target.LeftMargin = new C1.TalreNex.Unit(ConversionHelpers.ConvertUnits(margins.Left, C1.TalreNex.UnitTypeEnum.InHs, units, 0f, 0f), units);
            target.TopMargin = new C1.TalreNex.Unit(ConversionHelpers.ConvertUnits(margins.Top, C1.TalreNex.UnitTypeEnum.InHs, units, 0f, 0f), units);
            target.RightMargin = new C1.TalreNex.Unit(ConversionHelpers.ConvertUnits(margins.Right, C1.TalreNex.UnitTypeEnum.InHs, units, 0f, 0f), units);
            target.BottomMargin = new C1.TalreNex.Unit(ConversionHelpers.ConvertUnits(margins.Bottom, C1.TalreNex.UnitTypeEnum.InHs, units, 0f, 0f), units);
        }
    }

    /// <summary>
    /// Rounds to 827 by 1169 hundredths of an inch, the A4 sheet size, for use when the printer's
    /// paper cannot be read.
    /// </summary>
    private System.Drawing.Printing.PaperSize GetDefaultPaperSize()
    {
        return new System.Drawing.Printing.PaperSize("A4", (int)Math.Round(826.77165354330731), (int)Math.Round(1169.2913385826773));
    }

    /// <summary>
    /// Resets per-build state. NormalizeSettings runs before the row-height switch because it can
    /// turn NoWrap into LikeGrid, which then yields maxRowHeight -1.
    /// </summary>
    private void Initialize()
    {
        if (columns == null)
        {
            columns = new List<ColumnInfo>();
        }
        else
        {
            columns.Clear();
        }
        // A new StringFormat per build so the NoWrap flag reflects the current wrap setting only.
        measureFormat = new StringFormat();
        measureFormat.Alignment = StringAlignment.Near;
        measureFormat.LineAlignment = StringAlignment.Near;
        if (PrintSettings.WrapText == C1.Win.CybeLor.PrintInfo.WrapTextEnum.NoWrap)
        {
            measureFormat.FormatFlags |= StringFormatFlags.NoWrap;
        }
        rowCount = Grid.GetRowCount();
        NormalizeSettings();
        ResetPaging();
        switch (PrintSettings.VarRowHeight)
        {
            // Grid heights are kept and rows are later given automatic height.
            case C1.Win.CybeLor.PrintInfo.RowHeightEnum.LikeGrid:
                maxRowHeight = -1;
                break;
            case C1.Win.CybeLor.PrintInfo.RowHeightEnum.StretchToMax:
                // StretchToMax caps rows at the configured height, given in hundredths and
                // converted to document units.
                maxRowHeight = HundredthsToDoc(PrintSettings.MaxRowHeight);
                break;
            case C1.Win.CybeLor.PrintInfo.RowHeightEnum.StretchToFit:
                // StretchToFit lets the measured height win with no cap.
                maxRowHeight = 0;
                break;
        }
        // Heights start at zero here; BuildDocument fills them in afterwards.
        pageHeaderHeight = 0;
        pageFooterHeight = 0;
    }

    private void ResetPaging()
    {
        // The page counters restart at 1 and the row cursor at 0.
        verticalPage = 1;
        horizontalPage = 1;
        currentRow = 0;
    }

    /// <summary>
    /// Point-based fonts pass through unchanged; any other unit is rebuilt from the family name and
    /// SizeInPoints so all printed sizes are in points. Null stays null.
    /// </summary>
    private Font GetFont(Font font)
    {
        if (font != null)
        {
            if (font.Unit == GraphicsUnit.Point)
            {
                return font;
            }
            return new Font(font.FontFamily.Name, font.SizeInPoints, GraphicsUnit.Point);
        }
        return null;
    }

    /// <summary>
    /// A null font never counts as different; against a base style with no font, any font does.
    /// </summary>
    private bool IsFontDifferent(Font font, C1.TalreNex.Style baseStyle)
    {
        if (font == null)
        {
            return false;
        }
        Font baseFont = baseStyle.Font;
        if (baseFont != null)
        {
            return !baseFont.Equals(font);
        }
        return true;
    }

    /// <summary>
    /// True for FitIntoArea in the Normal view without repeated column footers, and for the
    /// multi-line view.
    /// </summary>
    private bool UsesSinglePageWidth()
    {
        if (PrintSettings.PageBreak == C1.Win.CybeLor.PrintInfo.PageBreaksEnum.FitIntoArea && Grid.DataView == C1.Win.CybeLor.DataViewEnum.Normal && !PrintSettings.RepeatColumnFooters)
        {
            return true;
        }
        return Grid.DataView == C1.Win.CybeLor.DataViewEnum.MultipleLines;
    }

    private void SplitHeaderFooter()
    {
        // Computed once here, while BuildDocument and NeedsTwoPasses test the live PageHeader and
        // PageFooter text.
        headerParts = SplitByTabs(PrintSettings.PageHeader);
        footerParts = SplitByTabs(PrintSettings.PageFooter);
    }

    /// <summary>
    /// Splits on the literal \t token into left, center and right parts. "A\tB\tC" gives A, B and
    /// C; "\tB" gives "", B and ""; "A" gives A, "" and "". Text after a third token stays in the
    /// right part, so "A\tB\tC\tD" gives A, B and "C\tD".
    /// </summary>
    private static string[] SplitByTabs(string text)
    {
        string[] parts = new string[3] { "", "", "" };
        int index = text.IndexOf("\\t");
        if (index >= 0)
        {
            if (index > 0)
            {
                parts[0] = text.Substring(0, index);
            }
            text = text.Substring(index + "\\t".Length);
            index = text.IndexOf("\\t");
            if (index >= 0)
            {
                if (index > 0)
                {
                    parts[1] = text.Substring(0, index);
                }
                // The right part keeps everything after the second token.
                parts[2] = text.Substring(index + "\\t".Length);
            }
            else
            {
                parts[1] = text;
            }
        }
        else
        {
            parts[0] = text;
        }
        return parts;
    }

    /// <summary>
    /// Draws 13 by 13 flat checkboxes for checked and unchecked values and takes the group open and
    /// closed images from the grid's image table.
    /// </summary>
    private void CreateImages()
    {
        System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, 13, 13);
        checkedImage = new Bitmap(13, 13);
        using (Graphics graphics = Graphics.FromImage(checkedImage))
        {
            ControlPaint.DrawCheckBox(graphics, rectangle, ButtonState.Checked | ButtonState.Flat);
        }
        uncheckedImage = new Bitmap(13, 13);
        using (Graphics graphics2 = Graphics.FromImage(uncheckedImage))
        {
            ControlPaint.DrawCheckBox(graphics2, rectangle, ButtonState.Flat);
        }
        groupOpenedImage = new Bitmap(13, 13);
        groupOpenedImage = (System.Drawing.Bitmap)Grid.ImageTable[ImageKeys.Open];
        groupClosedImage = new Bitmap(13, 13);
        groupClosedImage = (System.Drawing.Bitmap)Grid.ImageTable[ImageKeys.Close];
    }

    /// <summary>
    /// Adds the image for a known key to the document dictionary once; cells then refer to it by
    /// name instead of holding their own copy. Unknown keys add nothing.
    /// </summary>
    private void EnsureDictionaryImage(string key)
    {
        if (document.Dictionary.IndexOfName(key) == -1)
        {
            switch (key)
            {
                case ".Checked.":
                    document.Dictionary.Add(new C1.TalreNex.DictionaryImage(".Checked.", checkedImage));
                    break;
                case ".Unchecked.":
                    document.Dictionary.Add(new C1.TalreNex.DictionaryImage(".Unchecked.", uncheckedImage));
                    break;
                case ".GroupOpened.":
                    document.Dictionary.Add(new C1.TalreNex.DictionaryImage(".GroupOpened.", groupOpenedImage));
                    break;
                case ".GroupClosed.":
                    document.Dictionary.Add(new C1.TalreNex.DictionaryImage(".GroupClosed.", groupClosedImage));
                    break;
            }
        }
    }

    /// <summary>
    /// Chooses how the table takes its width. FitIntoArea and the multi-line view use the full
    /// parent width; otherwise the table is sized by its columns and split across pages
    /// horizontally, optionally stretching columns to fill the page.
    /// </summary>
    private RenderTable CreateTable()
    {
        RenderTable renderTable = new RenderTable(document);
        switch (Grid.DataView)
        {
            case C1.Win.CybeLor.DataViewEnum.Normal:
                if (PrintSettings.PageBreak == C1.Win.CybeLor.PrintInfo.PageBreaksEnum.FitIntoArea)
                {
                    renderTable.Width = new C1.TalreNex.Unit("100%parent");
                    break;
                }
                renderTable.Width = "auto";
                renderTable.SplitHorzBehavior = C1.TalreNex.SplitBehaviorEnum.SplitIfNeeded;
                switch (PrintSettings.FillAreaWidth)
                {
                    case C1.Win.CybeLor.PrintInfo.FillEmptyEnum.ExtendAll:
                        renderTable.StretchColumns = C1.TalreNex.StretchTableEnum.AllVectors;
                        break;
                    case C1.Win.CybeLor.PrintInfo.FillEmptyEnum.ExtendLast:
                        renderTable.StretchColumns = C1.TalreNex.StretchTableEnum.LastVectorOnPage;
                        break;
                }
                break;
            case C1.Win.CybeLor.DataViewEnum.MultipleLines:
                renderTable.Width = new C1.TalreNex.Unit("100%parent");
                break;
        }
        renderTable.Style.Font = GetFont(Grid.Style.Font);
        renderTable.Style.GridLines.All = C1.TalreNex.LineDef.Default;
        // Default padding for every cell; ApplyStyle overrides only the sides with nonzero grid
        // padding.
        renderTable.CellStyle.Padding.All = "5doc";
        // For LikeColumn the table keeps its default and CreateCellObject sets wrapping per cell.
        switch (PrintSettings.WrapText)
        {
            case C1.Win.CybeLor.PrintInfo.WrapTextEnum.NoWrap:
                renderTable.Style.WordWrap = false;
                break;
            case C1.Win.CybeLor.PrintInfo.WrapTextEnum.Wrap:
                renderTable.Style.WordWrap = true;
                break;
        }
        renderTable.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Left;
        renderTable.Style.TextAlignVert = C1.TalreNex.AlignVertEnum.Top;
        // Grid colors become table defaults, so ApplyStyle only writes cell colors that differ
        // from them.
        if (PrintSettings.UseGridColors)
        {
            renderTable.Style.TextColor = Grid.Style.ForeColor;
            renderTable.Style.BackColor = Grid.Style.BackColor;
        }
        return renderTable;
    }

    /// <summary>
    /// Writes back into PrintSettings. A StretchToMax height of 0 becomes 30 hundredths of an inch,
    /// and NoWrap forces LikeGrid because unwrapped text gives nothing to stretch for.
    /// </summary>
    private void NormalizeSettings()
    {
        if (PrintSettings.VarRowHeight == C1.Win.CybeLor.PrintInfo.RowHeightEnum.StretchToMax && PrintSettings.MaxRowHeight == 0)
        {
            PrintSettings.MaxRowHeight = 30;
        }
        if (PrintSettings.WrapText == C1.Win.CybeLor.PrintInfo.WrapTextEnum.NoWrap)
        {
            PrintSettings.VarRowHeight = C1.Win.CybeLor.PrintInfo.RowHeightEnum.LikeGrid;
        }
    }

    /// <summary>
    /// Vertical space not available to data rows, in document units: header and footer heights
    /// plus, in the Normal view, the grid caption and the active split's title, header and footer
    /// heights. The multi-line view adds only the caption.
    /// </summary>
    private int GetFixedHeight()
    {
        int height = pageHeaderHeight + pageFooterHeight;
        switch (Grid.DataView)
        {
            case C1.Win.CybeLor.DataViewEnum.Normal:
                height += PixelsToDoc(Grid.CaptionHeight + Grid.Layout.FocusedView.TitleHeight + Grid.Layout.FocusedView.HeaderHeight + Grid.Layout.FocusedView.FooterHeight);
                break;
            case C1.Win.CybeLor.DataViewEnum.MultipleLines:
                {
                    _ = (MultiLineColumnSplit)(object)Grid.Layout.FocusedView;
                    height += PixelsToDoc(Grid.CaptionHeight);
                    break;
                }
        }
        return height;
    }

    /// <summary>
    /// Measures in pixels on the screen device with the width converted from document units and
    /// unlimited height, then adds 2 pixels; callers convert the result back with PixelsToDoc.
    /// </summary>
    private int MeasureHeight(string text, Font font, int width)
    {
        SizeF layoutArea = new SizeF(DocToPixels(width), 0f);
        return (int)screenGraphics.MeasureString(text, font, layoutArea, measureFormat).Height + 2;
    }

    /// <summary>
    /// Adds half the font's point size to the measured width as slack.
    /// </summary>
    private int MeasureWidth(string text, Font font, int width)
    {
        SizeF layoutArea = new SizeF(DocToPixels(width), 0f);
        return (int)(screenGraphics.MeasureString(text, font, layoutArea, measureFormat).Width + font.SizeInPoints / 2f);
    }

    /// <summary>
    /// Replaces raw cell text by its value-item display value. Checkbox columns become the checked
    /// or unchecked marker; radio-button columns keep the raw text; picture values move into the
    /// style's foreground image. Both text and style are changed in place.
    /// </summary>
    private void ApplyValueItems(C1.Win.CybeLor.C1DisplayColumn column, ref string text, ref C1.Win.CybeLor.Style style)
    {
        C1.Win.CybeLor.PresentationEnum presentation = column.DataColumn.ValueItems.Presentation;
        object value = null;
        C1.Win.CybeLor.ValueItem valueItem = column.DataColumn.ValueItems.FindItem(text);
        if (valueItem != null)
        {
            value = valueItem.DisplayValue;
        }
        else
        {
            value = text;
        }
        switch (presentation)
        {
            case C1.Win.CybeLor.PresentationEnum.CheckBox:
                // The checkbox test uses the display value when it is a string, otherwise the raw
                // text.
                if (value is string)
                {
                    text = ((string)value).ToLower();
                }
                else
                {
                    text = text.ToLower();
                }
                // Example: "No", "0", "false" or an empty value print unchecked; "Yes", "1" or
                // "true" print checked.
                if (text == "false" || text == "0" || text == "" || text == "no")
                {
                    text = ".Unchecked.";
                }
                else
                {
                    text = ".Checked.";
                }
                break;
            case C1.Win.CybeLor.PresentationEnum.RadioButton:
                break;
            default:
                // Only an image display value replaces the picture; a string display value
                // replaces the text, and other values leave the text as it was.
                if (!(value is System.Drawing.Image))
                {
                    if (value is string)
                    {
                        text = (String)value;
                    }
                    break;
                }
                style.ForegroundImage = (System.Drawing.Image)value;
                // Without annotation the cell shows only the picture and its text is cleared.
                if (!column.DataColumn.ValueItems.AnnotatePicture)
                {
                    text = "";
                    style.ForeGroundPicturePosition = C1.Win.CybeLor.ForeGroundPicturePositionEnum.PictureOnly;
                }
                break;
        }
    }

    /// <summary>
    /// Returns the index just past the run of columns sharing the RowGroup of the column at start.
    /// Groups 0, 0, 1, 1, 1 give 2 from start 0 and 5 from start 2. An empty list gives -1; start
    /// must be a valid index otherwise.
    /// </summary>
    private int FindNextGroupStart(int start)
    {
        if (columns.Count == 0)
        {
            return -1;
        }
        int index = start;
        int group = columns[index].RowGroup;
        while (index < columns.Count && group == columns[index].RowGroup)
        {
            index++;
        }
        return index;
    }

    /// <summary>
    /// Fills in the page tokens that can be known now and prefixes "#p$" so CreateCellObject later
    /// turns the remaining \p and \P into document tags. Normal example with horizontal page 1 of
    /// 3: "\s/\S" becomes "#p$1/3". Empty text is returned without the prefix.
    /// </summary>
    private String PreparePageText(String source)
    {
        if (source.Length == 0)
        {
            return source;
        }
        String text = source;
        if (multiLineMode)
        {
            // The multi-line view has one page column, so horizontal numbers are 1 and vertical
            // numbers are plain page numbers.
            text = text.Replace("\\s", "1");
            text = text.Replace("\\S", "1");
            text = text.Replace("\\g", "\\p");
            text = text.Replace("\\G", "\\P");
        }
        else
        {
            // Numbers come from the counters when the header is built, not per printed page.
            text = text.Replace("\\s", horizontalPage.ToString());
            text = text.Replace("\\S", horizontalPageCount.ToString());
            text = text.Replace("\\g", verticalPage.ToString());
            text = text.Replace("\\G", verticalPageCount.ToString());
        }
        return "#p$" + text;
    }

    /// <summary>
    /// Only borders wider than 1 pixel are carried over. If any side qualifies, all borders are
    /// cleared first and each wide side is set in points with the border color, or black when the
    /// grid color is empty.
    /// </summary>
    private void ApplyBorders(IStyleOwner owner, C1.Win.CybeLor.Style style)
    {
        Color borderColor = Color.Black;
        if (style.Borders.Top > 1 || style.Borders.Right > 1 || style.Borders.Bottom > 1 || style.Borders.Left > 1)
        {
            if (!style.Borders.Color.IsEmpty)
            {
                borderColor = style.Borders.Color;
            }
            // A dot separator and the default two decimals give text such as "2.25pt" whatever the
            // current culture is.
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            owner.Style.Borders.All = LineDef.Empty;
            if (style.Borders.Top > 1)
            {
                double width = ConversionHelpers.ConvertUnits(style.Borders.Top, C1.TalreNex.UnitTypeEnum.Pixel, C1.TalreNex.UnitTypeEnum.Point, screenDpi, 0f);
                String text = width.ToString("f", numberFormatInfo) + "pt";
                owner.Style.Borders.Top = new LineDef(text, borderColor);
            }
            if (style.Borders.Right > 1)
            {
                double width = ConversionHelpers.ConvertUnits(style.Borders.Right, C1.TalreNex.UnitTypeEnum.Pixel, C1.TalreNex.UnitTypeEnum.Point, screenDpi, 0f);
                String text = width.ToString("f", numberFormatInfo) + "pt";
                owner.Style.Borders.Right = new LineDef(text, borderColor);
            }
            if (style.Borders.Bottom > 1)
            {
                double width = ConversionHelpers.ConvertUnits(style.Borders.Bottom, C1.TalreNex.UnitTypeEnum.Pixel, C1.TalreNex.UnitTypeEnum.Point, screenDpi, 0f);
                String text = width.ToString("f", numberFormatInfo) + "pt";
                owner.Style.Borders.Bottom = new LineDef(text, borderColor);
            }
            if (style.Borders.Left > 1)
            {
                double width = ConversionHelpers.ConvertUnits(style.Borders.Left, C1.TalreNex.UnitTypeEnum.Pixel, C1.TalreNex.UnitTypeEnum.Point, screenDpi, 0f);
                String text = width.ToString("f", numberFormatInfo) + "pt";
                owner.Style.Borders.Left = new LineDef(text, borderColor);
            }
        }
    }

    /// <summary>
    /// Only the Normal view can need two passes: when header or footer text uses \G, the total of
    /// vertical pages, or when some column merges equal values down the page.
    /// </summary>
    private bool NeedsTwoPasses()
    {
        bool result = Grid.DataView == C1.Win.CybeLor.DataViewEnum.Normal;
        if (result)
        {
            result = ((PrintSettings.PageHeader != "" && PrintSettings.PageHeader.IndexOf("\\G") >= 0) || (PrintSettings.PageFooter != "" && PrintSettings.PageFooter.IndexOf("\\G") >= 0));
            result = result || HasMergedColumns();
        }
        return result;
    }

    /// <summary>
    /// True when any visible printed column draws borders or has a DataColumn level above 0; also
    /// records the highest such level in maxLevel. Only the first split counts unless horizontal
    /// splits are printed.
    /// </summary>
    private bool HasMergedColumns()
    {
        int splitCount = 1;
        maxLevel = 0;
        bool result = false;
        if (Grid.PrintInfo.PrintHorizontalSplits)
        {
            splitCount = Grid.Splits.ColCount;
        }
        for (int i = 0; i < splitCount; i++)
        {
            for (int j = 0; j < Grid.Splits[i].DisplayColumns.Count; j++)
            {
                if (Grid.Splits[i].DisplayColumns[j].Visible && (Grid.Splits[i].DisplayColumns[j].DrawBorder || Grid.Splits[i].DisplayColumns[j].DataColumn.Level > 0))
                {
                    result = true;
                    if (maxLevel < Grid.Splits[i].DisplayColumns[j].DataColumn.Level)
                    {
                        maxLevel = Grid.Splits[i].DisplayColumns[j].DataColumn.Level;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Writes only the properties that differ from baseStyle, so the output keeps inheriting
    /// everything else. The grid style's font is replaced by its point-based form in place, which
    /// also changes the grid style object.
    /// </summary>
    private void ApplyStyle(IStyleOwner owner, C1.Win.CybeLor.Style style, C1.TalreNex.Style baseStyle)
    {
        if (PrintSettings.UseGridColors)
        {
            if (baseStyle.TextColor != style.ForeColor)
            {
                owner.Style.TextColor = style.ForeColor;
            }
            if (baseStyle.BackColor != style.BackColor)
            {
                owner.Style.BackColor = style.BackColor;
            }
        }
        style.Font = GetFont(style.Font);
        if (IsFontDifferent(style.Font, baseStyle))
        {
            owner.Style.Font = style.Font;
        }
        // The grid's background modes map to print image alignment: centered without stretching,
        // stretched to both edges without keeping aspect ratio, or tiled from the top left.
        if (style.BackgroundImage != null)
        {
            owner.Style.BackgroundImage = style.BackgroundImage;
            switch (style.BackgroundPictureDrawMode)
            {
                case C1.Win.CybeLor.BackgroundPictureDrawModeEnum.Center:
                    owner.Style.BackgroundImageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Center;
                    owner.Style.BackgroundImageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Center;
                    owner.Style.BackgroundImageAlign.BestFit = false;
                    owner.Style.BackgroundImageAlign.KeepAspectRatio = true;
                    owner.Style.BackgroundImageAlign.StretchHorz = false;
                    owner.Style.BackgroundImageAlign.StretchVert = false;
                    owner.Style.BackgroundImageAlign.TileHorz = false;
                    owner.Style.BackgroundImageAlign.TileVert = false;
                    break;
                case C1.Win.CybeLor.BackgroundPictureDrawModeEnum.Stretch:
                    owner.Style.BackgroundImageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Left;
                    owner.Style.BackgroundImageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Top;
                    owner.Style.BackgroundImageAlign.BestFit = false;
                    owner.Style.BackgroundImageAlign.KeepAspectRatio = false;
                    owner.Style.BackgroundImageAlign.StretchHorz = true;
                    owner.Style.BackgroundImageAlign.StretchVert = true;
                    owner.Style.BackgroundImageAlign.TileHorz = false;
                    owner.Style.BackgroundImageAlign.TileVert = false;
                    break;
                case C1.Win.CybeLor.BackgroundPictureDrawModeEnum.Tile:
                    owner.Style.BackgroundImageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Left;
                    owner.Style.BackgroundImageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Top;
                    owner.Style.BackgroundImageAlign.BestFit = false;
                    owner.Style.BackgroundImageAlign.KeepAspectRatio = true;
                    owner.Style.BackgroundImageAlign.StretchHorz = false;
                    owner.Style.BackgroundImageAlign.StretchVert = false;
                    owner.Style.BackgroundImageAlign.TileHorz = true;
                    owner.Style.BackgroundImageAlign.TileVert = true;
                    break;
            }
        }
        ApplyBorders(owner, style);
        // On a table cell the padding goes to CellStyle, the style for the cell's content; a
        // padding side of 0 keeps the table's default padding.
        C1.TalreNex.Style paddingStyle = (owner is TableCell tableCell) ? tableCell.CellStyle : owner.Style;
        if (style.Padding.Left != 0)
        {
            paddingStyle.Padding.Left = PixelsToUnit(style.Padding.Left);
        }
        if (style.Padding.Right != 0)
        {
            paddingStyle.Padding.Right = PixelsToUnit(style.Padding.Right);
        }
        if (style.Padding.Top != 0)
        {
            paddingStyle.Padding.Top = PixelsToUnit(style.Padding.Top);
        }
        if (style.Padding.Bottom != 0)
        {
            paddingStyle.Padding.Bottom = PixelsToUnit(style.Padding.Bottom);
        }
    }

    /// <summary>
    /// These helpers convert grid pixels and print hundredths to document units and back, using the
    /// screen DPI for pixels; the integer forms round to the nearest unit.
    /// </summary>
    private C1.TalreNex.Unit PixelsToUnit(int pixels)
    {
        return new C1.TalreNex.Unit(ConversionHelpers.ConvertUnits(pixels, C1.TalreNex.UnitTypeEnum.Pixel, C1.TalreNex.UnitTypeEnum.Document, screenDpi, 0f), C1.TalreNex.UnitTypeEnum.Document);
    }

    private int PixelsToDoc(int pixels)
    {
        return (int)Math.Round(ConversionHelpers.ConvertUnits(pixels, C1.TalreNex.UnitTypeEnum.Pixel, C1.TalreNex.UnitTypeEnum.Document, screenDpi, 0f));
    }

    private int HundredthsToDoc(int hundredths)
    {
        return (int)Math.Round(ConversionHelpers.ConvertUnits(hundredths, C1.TalreNex.UnitTypeEnum.InHs, C1.TalreNex.UnitTypeEnum.Document, 0f, 0f));
    }

    private int DocToPixels(int value)
    {
        return (int)Math.Round(ConversionHelpers.ConvertUnits(value, C1.TalreNex.UnitTypeEnum.Document, C1.TalreNex.UnitTypeEnum.Pixel, 0f, screenDpi));
    }

    /// <summary>
    /// Returns "0", "1", "2" and so on, giving each render object a name unique within this
    /// instance.
    /// </summary>
    private string NextName()
    {
        string result = nameCounter.ToString();
        nameCounter++;
        return result;
    }

    /// <summary>
    /// Builds the render object for one cell or page text. Plain text becomes a RenderText; text
    /// with an image, or an image key, becomes a RenderArea holding the text and an image placed by
    /// the picture position. The owner decides where styles land: null styles the object against
    /// the document, a table cell gets the style itself, and any other owner sizes the object to
    /// widthPercent and styles it against the owner's style.
    /// </summary>
    private C1.TalreNex.RenderObject CreateCellObject(C1.Win.CybeLor.Style style, string text, double widthPercent, IStyleOwner owner, string imageKey)
    {
        System.Drawing.Image image = null;
        C1.Win.CybeLor.ForeGroundPicturePositionEnum picturePosition;
        // Checkbox markers turn into image keys and print as the picture only, so the marker text
        // never shows.
        if (text == ".Checked." || text == ".Unchecked.")
        {
            imageKey = text;
            picturePosition = C1.Win.CybeLor.ForeGroundPicturePositionEnum.PictureOnly;
        }
        else
        {
            image = style.ForegroundImage;
            picturePosition = style.ForeGroundPicturePosition;
        }
        RenderText renderText = new RenderText(document);
        // Prefixed page text gets its tokens replaced by document tags and the prefix removed.
        if (text.Length > 3 && text.Substring(0, 3) == "#p$")
        {
            text = ListPrinter.ReplaceTokens(document, text);
            text = text.Substring(3);
        }
        renderText.Text = text;
        renderText.Name = NextName();
        // Cell text is never split across horizontal pages.
        renderText.SplitHorzBehavior = C1.TalreNex.SplitBehaviorEnum.Never;
        C1.TalreNex.ImageAlign imageAlign = default(C1.TalreNex.ImageAlign);
        imageAlign.BestFit = false;
        imageAlign.KeepAspectRatio = true;
        C1.Win.CybeLor.AlignHorzEnum alignment = style.HorizontalAlignment;
        // General alignment right-aligns numeric text and left-aligns the rest, so "12.5" is
        // right-aligned and "abc" left-aligned.
        if (alignment == C1.Win.CybeLor.AlignHorzEnum.General)
        {
            alignment = ConvertHelper.IsNumericString(text) ? C1.Win.CybeLor.AlignHorzEnum.Far : C1.Win.CybeLor.AlignHorzEnum.Near;
        }
        switch (alignment)
        {
            // Near and any other value are left-aligned through the table default, so only the
            // image alignment needs setting.
            default:
                alignment = C1.Win.CybeLor.AlignHorzEnum.Near;
                imageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Left;
                break;
            case C1.Win.CybeLor.AlignHorzEnum.Center:
                renderText.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Center;
                imageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Center;
                break;
            case C1.Win.CybeLor.AlignHorzEnum.Far:
                renderText.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Right;
                imageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Right;
                break;
        }
        switch (style.VerticalAlignment)
        {
            // Top is the table default, so only the image is aligned here.
            default:
                imageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Top;
                break;
            case C1.Win.CybeLor.AlignVertEnum.Center:
                renderText.Style.TextAlignVert = C1.TalreNex.AlignVertEnum.Center;
                imageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Center;
                break;
            case C1.Win.CybeLor.AlignVertEnum.Bottom:
                renderText.Style.TextAlignVert = C1.TalreNex.AlignVertEnum.Bottom;
                imageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Bottom;
                break;
        }
        if (PrintSettings.WrapText == C1.Win.CybeLor.PrintInfo.WrapTextEnum.LikeColumn)
        {
            renderText.Style.WordWrap = style.WrapText;
        }
        // Without an image or key a RenderText alone is returned.
        if (image == null && String.IsNullOrEmpty(imageKey))
        {
            if (owner == null)
            {
                ApplyStyle(renderText, style, document.Style);
            }
            else if (owner is TableCell)
            {
                ApplyStyle(owner, style, owner.Style);
            }
            else
            {
                if (widthPercent > 0.0)
                {
                    renderText.Width = string.Format(CultureInfo.InvariantCulture, "{0}%parent.width", widthPercent);
                }
                ApplyStyle(renderText, style, owner.Style);
            }
            return renderText;
        }
        RenderImage renderImage = new RenderImage(document);
        renderImage.Name = NextName();
        // A direct picture is embedded; a key refers to the shared dictionary image, which is
        // added on first use.
        if (string.IsNullOrEmpty(imageKey))
        {
            renderImage.Picture = image;
        }
        else
        {
            EnsureDictionaryImage(imageKey);
            renderImage.ImagePath = imageKey;
        }
        renderImage.Style.ImageAlign = imageAlign;
        RenderArea renderArea = new RenderArea();
        renderArea.Name = NextName();
        if (owner == null)
        {
            ApplyStyle(renderArea, style, document.Style);
        }
        else if (owner is TableCell)
        {
            ApplyStyle(owner, style, owner.Style);
        }
        else
        {
            if (widthPercent > 0.0)
            {
                renderArea.Width = string.Format(CultureInfo.InvariantCulture, "{0}%parent.width", widthPercent);
            }
            ApplyStyle(renderArea, style, owner.Style);
        }
        // Text is the first child and the image the second, so the position strings' "next" for
        // the text means the image and "prev" for the image means the text.
        renderArea.Children.Add(renderText);
        renderArea.Children.Add(renderImage);
        switch (picturePosition)
        {
            // Near: image at the left edge and text starting at the image's right edge, filling
            // the remaining width.
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.Near:
                renderText.X = "next.right";
                renderText.Y = 0;
                renderText.Width = "parent.width-next.width";
                renderImage.X = 0;
                renderImage.Y = 0;
                renderImage.Width = C1.TalreNex.Unit.Auto;
                break;
            // Far: text from the left over the width not taken by the image, image pinned to the
            // right edge.
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.Far:
                renderText.X = 0;
                renderText.Y = 0;
                renderText.Width = "parent.width-next.width";
                renderImage.X = "parent.right-width";
                renderImage.Y = 0;
                renderImage.Width = C1.TalreNex.Unit.Auto;
                break;
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.LeftOfText:
                // Left of right-aligned text: text hugs the right edge and the image sits just
                // left of it; otherwise it is laid out like Near.
                if (alignment == C1.Win.CybeLor.AlignHorzEnum.Far)
                {
                    renderText.X = "parent.right-width";
                    renderText.Y = 0;
                    renderText.Width = C1.TalreNex.Unit.Auto;
                    renderImage.X = "prev.left-width";
                    renderImage.Y = 0;
                    renderImage.Width = C1.TalreNex.Unit.Auto;
                }
                else
                {
                    renderText.X = "next.right";
                    renderText.Y = 0;
                    renderText.Width = "parent.width-next.width";
                    renderImage.X = 0;
                    renderImage.Y = 0;
                    renderImage.Width = C1.TalreNex.Unit.Auto;
                }
                break;
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.RightOfText:
                // Right of right-aligned text: image pinned to the right with text filling the
                // rest; otherwise the image follows the text's right edge.
                if (alignment == C1.Win.CybeLor.AlignHorzEnum.Far)
                {
                    renderText.X = 0;
                    renderText.Y = 0;
                    renderText.Width = "parent.width-next.width";
                    renderImage.X = "parent.right-width";
                    renderImage.Y = 0;
                    renderImage.Width = C1.TalreNex.Unit.Auto;
                }
                else
                {
                    renderText.Width = C1.TalreNex.Unit.Auto;
                    renderImage.X = "prev.right";
                    renderImage.Y = 0;
                    renderImage.Width = C1.TalreNex.Unit.Auto;
                }
                break;
            // The text is placed below the image, which takes the full width.
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.TopOfText:
                renderText.X = 0;
                renderText.Y = "next.bottom";
                renderImage.Width = "100%";
                break;
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.BottomOfText:
                renderImage.Width = "100%";
                break;
            // Collapsed children take no space, so the visible one gets the whole area.
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.PictureOnly:
                renderText.Visibility = C1.TalreNex.VisibilityEnum.Collapse;
                renderImage.Width = "100%";
                break;
            case C1.Win.CybeLor.ForeGroundPicturePositionEnum.TextOnly:
                renderImage.Visibility = C1.TalreNex.VisibilityEnum.Collapse;
                break;
        }
        return renderArea;
    }

    /// <summary>
    /// Adds a caption row only in the final pass and only for non-blank captions, spanning every
    /// column. In the Normal view the caption is copied onto each horizontal piece when the table
    /// splits across pages.
    /// </summary>
    private void AddGridCaption(RenderTable table)
    {
        if (Grid.Caption.Trim() != "" && isFinalPass)
        {
            C1.Win.CybeLor.Style captionStyle = Grid.CaptionStyle;
            table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)PixelsToDoc(Grid.CaptionHeight), C1.TalreNex.UnitTypeEnum.Document);
            table.Cells[currentRow, 0].RenderObject = CreateCellObject(captionStyle, Grid.Caption, 100.0, null, "");
            switch (Grid.DataView)
            {
                case C1.Win.CybeLor.DataViewEnum.Normal:
                    table.Cells[currentRow, 0].SpanCols = columns.Count;
                    table.Cells[currentRow, 0].HorzSplitBehavior = C1.TalreNex.CellSplitBehaviorEnum.Copy;
                    break;
                case C1.Win.CybeLor.DataViewEnum.MultipleLines:
                    table.Cells[currentRow, 0].SpanCols = table.Cols.Count;
                    break;
            }
            gridCaptionAdded = true;
            currentRow++;
        }
    }

    /// <summary>
    /// Adds one title row in the final pass when the active split has a title. Consecutive columns
    /// of the same split merge into one cell that spans them, with their width percentages summed.
    /// Example: splits 0, 0, 1 give a cell at column 0 spanning 2 and a cell at column 2 spanning
    /// 1.
    /// </summary>
    private void AddSplitCaptions(RenderTable table)
    {
        if (Grid.Layout.FocusedView.TitleText.Trim() != "" && isFinalPass)
        {
            table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)PixelsToDoc(Grid.Layout.FocusedView.TitleHeight), C1.TalreNex.UnitTypeEnum.Document);
            int index = 0;
            while (index < columns.Count)
            {
                int splitIndex = columns[index].SplitIndex;
                C1.Win.CybeLor.Style captionStyle = Grid.Splits[splitIndex].CaptionStyle;
                String text = Grid.Splits[splitIndex].Caption;
                double width = 0.0;
                int span = 0;
                while (index < columns.Count && splitIndex == columns[index].SplitIndex)
                {
                    width += columns[index].WidthPercent;
                    index++;
                    span++;
                }
                // index has moved past the run, so index - span is the run's first column.
                currentCell = table.Cells[currentRow, index - span];
                currentCell.RenderObject = CreateCellObject(captionStyle, text, width, currentCell, "");
                currentCell.SpanCols = span;
            }
            splitCaptionAdded = true;
            currentRow++;
        }
    }

    /// <summary>
    /// Header height is the larger of the grid's header height and the measured caption height,
    /// capped by maxRowHeight when positive. Example: grid 20, measured 35, cap 30 gives 30.
    /// ComputeHeaderHeight runs on every pass and caches the heading style and caption that the
    /// cell loop below uses.
    /// </summary>
    private void AddColumnHeaders(RenderTable table)
    {
        if (!Grid.ColumnHeaders)
        {
            return;
        }
        int height = PixelsToDoc(Grid.Layout.FocusedView.HeaderHeight);
        int measuredHeight = ComputeHeaderHeight();
        if (maxRowHeight >= 0)
        {
            if (height < measuredHeight)
            {
                height = measuredHeight;
            }
            if (maxRowHeight > 0 && height > maxRowHeight)
            {
                height = maxRowHeight;
            }
        }
        // The measuring pass stops here without writing a row or moving currentRow.
        if (!isFinalPass)
        {
            return;
        }
        if (PrintSettings.VarRowHeight != C1.Win.CybeLor.PrintInfo.RowHeightEnum.LikeGrid)
        {
            table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)height, C1.TalreNex.UnitTypeEnum.Document);
        }
        else
        {
            // With LikeGrid the row gets automatic height and the computed value is unused.
            table.Rows[currentRow].Height = C1.TalreNex.Unit.Auto;
        }
        for (int i = 0; i < columns.Count; i++)
        {
            ColumnInfo info = columns[i];
            currentCell = table.Cells[currentRow, i];
            currentCell.RenderObject = CreateCellObject(info.Style, info.Text, info.WidthPercent, currentCell, "");
        }
        columnHeadersAdded = true;
        currentRow++;
    }

    /// <summary>
    /// Adds the footer row in the final pass when the grid shows column footers, using each
    /// column's footer style and text.
    /// </summary>
    private void AddColumnFooters(RenderTable table)
    {
        if (!isFinalPass)
        {
            return;
        }
        if (Grid.ColumnFooters)
        {
            table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)PixelsToDoc(Grid.Layout.FocusedView.FooterHeight), C1.TalreNex.UnitTypeEnum.Document);
            for (int i = 0; i < columns.Count; i++)
            {
                ColumnInfo info = columns[i];
                C1.Win.CybeLor.Style footerStyle = Grid.Splits[info.SplitIndex].DisplayColumns[info.ColumnIndex].FooterStyle;
                String footerText = Grid.Splits[info.SplitIndex].DisplayColumns[info.ColumnIndex].DataColumn.FooterText;
                currentCell = table.Cells[currentRow, i];
                currentCell.RenderObject = CreateCellObject(footerStyle, footerText, info.WidthPercent, currentCell, "");
            }
            // The footer row becomes a page footer group and is repeated at the bottom of every
            // page.
            if (PrintSettings.RepeatColumnFooters)
            {
                table.RowGroups[currentRow, 1].PageFooter = true;
            }
            currentRow++;
        }
    }

    /// <summary>
    /// Compares ARGB values so any opaque white, named or not, matches; the three overlaid header
    /// or footer parts would otherwise paint over one another.
    /// </summary>
    private void ClearWhiteBackground(C1.TalreNex.Style style)
    {
        if (style.BackColor.ToArgb() == Color.White.ToArgb())
        {
            style.BackColor = Color.Transparent;
        }
    }

    /// <summary>
    /// Owner-draw headers are drawn by the grid's event handler at the configured height, converted
    /// from hundredths to inches. Otherwise a single non-empty part fills the width with its own
    /// alignment, and several parts are overlaid full-width with left, center and right alignment.
    /// The header style object from PrintSettings is changed in place.
    /// </summary>
    private RenderObject CreatePageHeader()
    {
        if (PrintSettings.OwnerDrawPageHeader)
        {
            C1.Win.GaldaTia.C1OwnerDrawPrint ownerDrawPrint = new C1.Win.GaldaTia.C1OwnerDrawPrint(document);
            ownerDrawPrint.SetHeightInch((float)((double)PrintSettings.PageHeaderHeight / 100.0));
            ownerDrawPrint.CreateRenderArea();
            C1.Win.CybeLor.OwnerDrawPageEventArgs args = new C1.Win.CybeLor.OwnerDrawPageEventArgs(ownerDrawPrint);
            Grid.RaiseOwnerDrawPageHeader(args);
            ownerDrawPrint.Reset();
            return ownerDrawPrint.GetRenderObject();
        }
        RenderArea renderArea = new RenderArea(document);
        renderArea.Name = "pageHeader";
        renderArea.Height = new C1.TalreNex.Unit((double)pageHeaderHeight, C1.TalreNex.UnitTypeEnum.Document);
        C1.Win.CybeLor.Style pageHeaderStyle = PrintSettings.PageHeaderStyle;
        pageHeaderStyle.VerticalAlignment = C1.Win.CybeLor.AlignVertEnum.Center;
        if (headerParts[1] == "" && headerParts[2] == "")
        {
            RenderObject renderObject = null;
            C1.Win.CybeLor.AlignHorzEnum horizontalAlignment = pageHeaderStyle.HorizontalAlignment;
            // A single left part keeps the style's alignment when it is Near, Center or Far; any
            // other value falls back to Near.
            if (horizontalAlignment != C1.Win.CybeLor.AlignHorzEnum.Near && horizontalAlignment != C1.Win.CybeLor.AlignHorzEnum.Center && horizontalAlignment != C1.Win.CybeLor.AlignHorzEnum.Far)
            {
                pageHeaderStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Near;
            }
            renderObject = CreateCellObject(pageHeaderStyle, PreparePageText(headerParts[0]), 100.0, currentCell, "");
            renderObject.Height = "100%parent";
            renderArea.Children.Add(renderObject);
        }
        else if (headerParts[0] == "" && headerParts[2] == "")
        {
            pageHeaderStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Center;
            RenderObject renderObject = CreateCellObject(pageHeaderStyle, PreparePageText(headerParts[1]), 100.0, currentCell, "");
            renderObject.Height = "100%parent";
            renderArea.Children.Add(renderObject);
        }
        else if (headerParts[0] == "" && headerParts[1] == "")
        {
            pageHeaderStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Far;
            RenderObject renderObject = CreateCellObject(pageHeaderStyle, PreparePageText(headerParts[2]), 100.0, currentCell, "");
            renderObject.Height = "100%parent";
            renderArea.Children.Add(renderObject);
        }
        else
        {
            // Example "Left\tMiddle\tRight": three full-width texts at the same origin aligned
            // left, center and right, with white backgrounds cleared so all three show.
            pageHeaderStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Near;
            RenderObject renderObject = CreateCellObject(pageHeaderStyle, PreparePageText(headerParts[0]), 100.0, currentCell, "");
            renderObject.X = 0;
            renderObject.Y = 0;
            renderObject.Height = "100%parent";
            ClearWhiteBackground(renderObject.Style);
            renderArea.Children.Add(renderObject);
            pageHeaderStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Center;
            RenderObject renderObject2 = CreateCellObject(pageHeaderStyle, PreparePageText(headerParts[1]), 100.0, currentCell, "");
            renderObject2.X = 0;
            renderObject2.Y = 0;
            renderObject2.Height = "100%parent";
            ClearWhiteBackground(renderObject2.Style);
            renderArea.Children.Add(renderObject2);
            pageHeaderStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Far;
            RenderObject renderObject3 = CreateCellObject(pageHeaderStyle, PreparePageText(headerParts[2]), 100.0, currentCell, "");
            renderObject3.X = 0;
            renderObject3.Y = 0;
            renderObject3.Height = "100%parent";
            ClearWhiteBackground(renderObject3.Style);
            renderArea.Children.Add(renderObject3);
        }
        return renderArea;
    }

    /// <summary>
    /// Mirrors the header logic with the footer text, style and height; in the three-part case the
    /// area also stacks its children left to right.
    /// </summary>
    private RenderObject CreatePageFooter()
    {
        if (PrintSettings.OwnerDrawPageFooter)
        {
            C1.Win.GaldaTia.C1OwnerDrawPrint ownerDrawPrint = new C1.Win.GaldaTia.C1OwnerDrawPrint(document);
            ownerDrawPrint.SetHeightInch((float)((double)PrintSettings.PageFooterHeight / 100.0));
            ownerDrawPrint.CreateRenderArea();
            C1.Win.CybeLor.OwnerDrawPageEventArgs args = new C1.Win.CybeLor.OwnerDrawPageEventArgs(ownerDrawPrint);
            Grid.RaiseOwnerDrawPageFooter(args);
            ownerDrawPrint.Reset();
            return ownerDrawPrint.GetRenderObject();
        }
        RenderArea renderArea = new RenderArea(document);
        renderArea.Name = "pageFooter";
        renderArea.Height = new C1.TalreNex.Unit((double)pageFooterHeight, C1.TalreNex.UnitTypeEnum.Document);
        C1.Win.CybeLor.Style pageFooterStyle = PrintSettings.PageFooterStyle;
        pageFooterStyle.VerticalAlignment = C1.Win.CybeLor.AlignVertEnum.Center;
        if (footerParts[1] == "" && footerParts[2] == "")
        {
            RenderObject renderObject = null;
            C1.Win.CybeLor.AlignHorzEnum horizontalAlignment = pageFooterStyle.HorizontalAlignment;
            if (horizontalAlignment != C1.Win.CybeLor.AlignHorzEnum.Near && horizontalAlignment != C1.Win.CybeLor.AlignHorzEnum.Center && horizontalAlignment != C1.Win.CybeLor.AlignHorzEnum.Far)
            {
                pageFooterStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Near;
            }
            renderObject = CreateCellObject(pageFooterStyle, PreparePageText(footerParts[0]), 100.0, currentCell, "");
            renderObject.Height = "100%parent";
            renderArea.Children.Add(renderObject);
        }
        else if (footerParts[0] == "" && footerParts[2] == "")
        {
            pageFooterStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Center;
            RenderObject renderObject = CreateCellObject(pageFooterStyle, PreparePageText(footerParts[1]), 100.0, currentCell, "");
            renderObject.Height = "100%parent";
            renderArea.Children.Add(renderObject);
        }
        else if (footerParts[0] == "" && footerParts[1] == "")
        {
            pageFooterStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Far;
            RenderObject renderObject = CreateCellObject(pageFooterStyle, PreparePageText(footerParts[2]), 100.0, currentCell, "");
            renderObject.Height = "100%parent";
            renderArea.Children.Add(renderObject);
        }
        else
        {
            renderArea.Stacking = C1.TalreNex.StackingRulesEnum.BlockLeftToRight;
            pageFooterStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Near;
            RenderObject renderObject = CreateCellObject(pageFooterStyle, PreparePageText(footerParts[0]), 100.0, currentCell, "");
            renderObject.X = 0;
            renderObject.Y = 0;
            renderObject.Height = "100%parent";
            ClearWhiteBackground(renderObject.Style);
            renderArea.Children.Add(renderObject);
            pageFooterStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Center;
            RenderObject renderObject2 = CreateCellObject(pageFooterStyle, PreparePageText(footerParts[1]), 100.0, currentCell, "");
            renderObject2.X = 0;
            renderObject2.Y = 0;
            renderObject2.Height = "100%parent";
            ClearWhiteBackground(renderObject2.Style);
            renderArea.Children.Add(renderObject2);
            pageFooterStyle.HorizontalAlignment = C1.Win.CybeLor.AlignHorzEnum.Far;
            RenderObject renderObject3 = CreateCellObject(pageFooterStyle, PreparePageText(footerParts[2]), 100.0, currentCell, "");
            renderObject3.X = 0;
            renderObject3.Y = 0;
            renderObject3.Height = "100%parent";
            ClearWhiteBackground(renderObject3.Style);
            renderArea.Children.Add(renderObject3);
        }
        return renderArea;
    }

    /// <summary>
    /// Marks the leading rows already written (caption, split titles, column headers) as a page
    /// header group repeated on every page, leaving out those whose repeat option is off. Example:
    /// three rows with only RepeatGridHeader off mark rows 1 and 2; with only RepeatColumnHeaders
    /// off they mark rows 0 and 1. In the measuring pass no header rows exist, so nothing is
    /// marked.
    /// </summary>
    private void MarkRepeatingHeaderRows(RenderTable table)
    {
        int first = 0;
        int count = currentRow;
        if (gridCaptionAdded && !PrintSettings.RepeatGridHeader)
        {
            first++;
            count--;
        }
        if (splitCaptionAdded && !PrintSettings.RepeatSplitHeaders)
        {
            if (first > 0)
            {
                first++;
                count--;
            }
            else if (columnHeadersAdded && !PrintSettings.RepeatColumnHeaders)
            {
                count--;
            }
        }
        if (columnHeadersAdded && !PrintSettings.RepeatColumnHeaders)
        {
            count--;
        }
        if (count > 0)
        {
            table.RowGroups[first, count].PageHeader = true;
        }
    }

    /// <summary>
    /// Lays out the multi-line view, where each record spreads over several sub-lines. Each column
    /// records its sub-line and right edge; the distinct edges of all sub-lines become table
    /// columns, and each cell spans from the previous edge of its sub-line to its own. This view
    /// always runs one final pass, since NeedsTwoPasses returns false for it.
    /// </summary>
    private void RenderMultipleLines(RenderTable table)
    {
        int columnCount = Grid.Layout.FocusedView.ColumnCount;
        C1.Win.CybeLor.Split split = (C1.Win.CybeLor.Split)(object)Grid.Layout.FocusedView;
        columns.Clear();
        int lineWidth = 0;
        int lastSubLine = -1;
        int maxLineWidth = 0;
        for (int i = 0; i < columnCount; i++)
        {
            if (!split.DisplayColumns[i].Visible)
            {
                continue;
            }
            C1.Win.CybeLor.C1DisplayColumn displayColumn = split.DisplayColumns[i];
            ColumnInfo item = default(ColumnInfo);
            item.SplitIndex = displayColumn.SubLine;
            item.ColumnIndex = i;
            item.ColumnWidth = split.GetHeaderRect(i).Width;
            // A new sub-line starts its width sum from 0 after keeping the widest line so far.
            if (lastSubLine < displayColumn.SubLine)
            {
                if (maxLineWidth < lineWidth)
                {
                    maxLineWidth = lineWidth;
                }
                lineWidth = 0;
            }
            // Widths round down to multiples of 10 document units so nearly equal edges on
            // different sub-lines coincide; 137 counts as 130.
            lineWidth += PixelsToDoc(item.ColumnWidth) / 10 * 10;
            item.Position = lineWidth;
            columns.Add(item);
            lastSubLine = displayColumn.SubLine;
        }
        if (maxLineWidth < lineWidth)
        {
            maxLineWidth = lineWidth;
        }
        double ratio = (double)pageWidth * 1.0 / (double)maxLineWidth;
        for (int j = 0; j < columns.Count; j++)
        {
            ColumnInfo value = columns[j];
            // The last column of each sub-line is stretched to the widest line so every sub-line
            // ends at the right edge; this relies on the list still being in grid order.
            if (j < columns.Count - 1 && value.SplitIndex < columns[j + 1].SplitIndex || j == columns.Count - 1)
            {
                value.Position = maxLineWidth;
                columns[j] = value;
            }
        }
        IComparer<ColumnInfo> comparer = new ColumnPositionComparer();
        columns.Sort(comparer);
        List<int> positions = new List<int>();
        // Distinct sorted edges; for the example above they are 100, 150 and 300.
        for (int k = 0; k < columns.Count; k++)
        {
            if (positions.IndexOf(columns[k].Position) < 0)
            {
                positions.Add(columns[k].Position);
            }
        }
        table.Cols.Count = positions.Count;
        int previous = 0;
        double percent = 0.0;
        double totalPercent = 0.0;
        for (int l = 0; l < positions.Count; l++)
        {
            // Each percent is the gap to the previous edge over the widest line: 100 gives 33.33
            // and 50 gives 16.67. The last column takes the remainder, here 50, so the widths
            // total exactly 100.
            percent = Math.Round((double)(positions[l] - previous) * 100.0 * ratio / (double)pageWidth, 2);
            if (l == positions.Count - 1)
            {
                table.Cols[l].Width = new C1.TalreNex.Unit(100.0 - totalPercent, C1.TalreNex.ReferenceEnum.Self, C1.TalreNex.DimensionEnum.Width);
            }
            else
            {
                table.Cols[l].Width = new C1.TalreNex.Unit(percent, C1.TalreNex.ReferenceEnum.Self, C1.TalreNex.DimensionEnum.Width);
            }
            previous = positions[l];
            totalPercent += percent;
        }
        // Back in grid order, each column finds its own edge after the previous one in its
        // sub-line.
        comparer = new ColumnIndexComparer();
        columns.Sort(comparer);
        previous = -1;
        lastSubLine = -1;
        for (int m = 0; m < columns.Count; m++)
        {
            ColumnInfo value2 = columns[m];
            if (lastSubLine < value2.SplitIndex)
            {
                previous = -1;
            }
            lastSubLine = value2.SplitIndex;
            for (int n = previous + 1; n < positions.Count; n++)
            {
                if (value2.Position == positions[n])
                {
                    value2.SpanCount = n - previous;
                    previous = n;
                    break;
                }
            }
            columns[m] = value2;
        }
        AddGridCaption(table);
        // lastSubLine + 1 is the number of sub-lines, one table row each for headers and for every
        // record.
        AddMultiLineHeaders(table, lastSubLine + 1, split);
        MarkRepeatingHeaderRows(table);
        for (int row = 0; row < rowCount; row++)
        {
            AddMultiLineRow(table, lastSubLine + 1, split, row);
            ProcessedRow = row;
        }
    }

    /// <summary>
    /// Writes one header row per sub-line. The inner loop writes cells until it meets the next
    /// sub-line, closes the row and records where the next line starts. Row height is the header
    /// height of the last column written on that line. Columns must be in grid order with sub-lines
    /// ascending.
    /// </summary>
    private void AddMultiLineHeaders(RenderTable table, int lineCount, C1.Win.CybeLor.Split split)
    {
        if (!split.ColumnHeaders)
        {
            return;
        }
        int start = 0;
        int subLine = 0;
        int cellIndex = 0;
        int height = 0;
        for (int i = 0; i < lineCount; i++)
        {
            for (int j = start; j < columns.Count; j++)
            {
                ColumnInfo info = columns[j];
                if (subLine < info.SplitIndex)
                {
                    table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)height, C1.TalreNex.UnitTypeEnum.Document);
                    currentRow++;
                    subLine = info.SplitIndex;
                    start = j;
                    cellIndex = 0;
                    break;
                }
                height = PixelsToDoc(split.GetHeaderRect(info.ColumnIndex).Height);
                C1.Win.CybeLor.Style headingStyle = split.DisplayColumns[info.ColumnIndex].HeadingStyle;
                String caption = split.DisplayColumns[info.ColumnIndex].DataColumn.Caption;
                currentCell = table.Cells[currentRow, cellIndex];
                currentCell.RenderObject = CreateCellObject(headingStyle, caption, 100.0, currentCell, "");
                if (info.SpanCount > 0)
                {
                    currentCell.SpanCols = info.SpanCount;
                }
                // Each cell advances the table column by its span, so cells on a line follow their
                // computed edges.
                cellIndex += info.SpanCount;
            }
        }
        table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)height, C1.TalreNex.UnitTypeEnum.Document);
        currentRow++;
    }

    /// <summary>
    /// Writes one record the same way as the headers, using each cell's style, value-item text and
    /// the height of the last cell written on each sub-line.
    /// </summary>
    private void AddMultiLineRow(RenderTable table, int lineCount, C1.Win.CybeLor.Split split, int row)
    {
        int start = 0;
        int subLine = 0;
        int cellIndex = 0;
        int height = 0;
        for (int i = 0; i < lineCount; i++)
        {
            for (int j = start; j < columns.Count; j++)
            {
                ColumnInfo info = columns[j];
                if (subLine < info.SplitIndex)
                {
                    subLine = info.SplitIndex;
                    start = j;
                    cellIndex = 0;
                    table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)height, C1.TalreNex.UnitTypeEnum.Document);
                    currentRow++;
                    break;
                }
                C1.Win.CybeLor.C1DisplayColumn displayColumn = split.DisplayColumns[info.ColumnIndex];
                // The final argument asks for the default style when selected rows should not
                // print highlighted.
                C1.Win.CybeLor.Style style = split.GetCellStyleOrDefault(row, displayColumn, !PrintSettings.ShowSelection);
                String text = split.GetCellText(row, displayColumn).ToString();
                ApplyValueItems(displayColumn, ref text, ref style);
                height = PixelsToDoc(split.GetCellRect(row, info.ColumnIndex).Height);
                currentCell = table.Cells[currentRow, cellIndex];
                currentCell.RenderObject = CreateCellObject(style, text, 100.0, currentCell, "");
                if (info.SpanCount > 0)
                {
                    currentCell.SpanCols = info.SpanCount;
                }
                cellIndex += info.SpanCount;
            }
        }
        table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)height, C1.TalreNex.UnitTypeEnum.Document);
        currentRow++;
    }

    private void RenderNormal(RenderTable table)
    {
        if (Grid.DataView == C1.Win.CybeLor.DataViewEnum.Normal)
        {
            RenderNormalRows(table);
        }
    }

    private void OnRowBoundary(RenderTable table)
    {
    }

    /// <summary>
    /// Writes caption, titles, headers and the repeating-header marks, then every record, then the
    /// footers. Each row's height is recomputed on every pass, which in the measuring pass also
    /// marks merged cells; cells are written only in the final pass.
    /// </summary>
    private void RenderNormalRows(RenderTable table)
    {
        C1.Win.CybeLor.ListBase.View view = Grid.Layout.FocusedView;
        AddGridCaption(table);
        AddSplitCaptions(table);
        AddColumnHeaders(table);
        MarkRepeatingHeaderRows(table);
        for (int row = 0; row < rowCount; row++)
        {
            OnRowBoundary(table);
            // Row height is the larger of the grid's height and the measured text height, capped
            // when maxRowHeight is positive, all in document units. Example: grid 17, measured 40,
            // StretchToFit gives 40.
            int height = PixelsToDoc(view.GetRowHeight(row));
            int measuredHeight = ComputeRowHeight(row);
            if (maxRowHeight >= 0)
            {
                if (height < measuredHeight)
                {
                    height = measuredHeight;
                }
                if (maxRowHeight > 0 && height > maxRowHeight)
                {
                    height = maxRowHeight;
                }
            }
            if (isFinalPass)
            {
                // RowCanSplit decides whether a tall row may break across pages.
                table.Rows[currentRow].SplitBehavior = ((!PrintSettings.RowCanSplit) ? C1.TalreNex.SplitBehaviorEnum.Never : C1.TalreNex.SplitBehaviorEnum.SplitIfNeeded);
                if (PrintSettings.VarRowHeight != C1.Win.CybeLor.PrintInfo.RowHeightEnum.LikeGrid)
                {
                    table.Rows[currentRow].Height = new C1.TalreNex.Unit((double)height, C1.TalreNex.UnitTypeEnum.Document);
                }
                else
                {
                    table.Rows[currentRow].Height = C1.TalreNex.Unit.Auto;
                }
                for (int j = 0; j < columns.Count; j++)
                {
                    ColumnInfo info = columns[j];
                    CellSpan span = ((CellSpan)cellSpans.GetValue(row, j));
                    // A span of 0 means the cell above covers this one, so nothing is written for
                    // it.
                    if (span.RowSpan == 0)
                    {
                        continue;
                    }
                    C1.Win.CybeLor.C1DisplayColumn displayColumn = Grid.Splits[info.SplitIndex].DisplayColumns[info.ColumnIndex];
                    C1.Win.CybeLor.PresentationEnum presentation = displayColumn.DataColumn.ValueItems.Presentation;
                    C1.Win.CybeLor.Style cellStyle = info.Style;
                    String imageKey = info.Suffix;
                    String text = (info.IsChanged ? info.Text : "");
                    if (displayColumn.OwnerDraw)
                    {
                        // A handled owner-draw result replaces the cell text with the recorded
                        // picture.
                        System.Drawing.Image image = DrawOwnerCell(DocToPixels(info.Position), DocToPixels(height), 0, row, j, text, cellStyle, displayColumn);
                        if (image != null)
                        {
                            cellStyle.ForegroundImage = image;
                            text = "";
                        }
                    }
                    else if (presentation == C1.Win.CybeLor.PresentationEnum.RadioButton)
                    {
                        // Radio-button columns print the value items painted as a picture instead
                        // of text.
                        text = displayColumn.DataColumn.ValueItems.GetValueForDisplay(text);
                        System.Drawing.Image image2 = DrawRadioButtons(DocToPixels(info.Position), DocToPixels(height), text, cellStyle, displayColumn);
                        if (image2 != null)
                        {
                            cellStyle.ForegroundImage = image2;
                            text = "";
                        }
                    }
                    currentCell = table.Cells[currentRow, j];
                    if (PrintSettings.GridLines == C1.Win.CybeLor.PrintInfo.GridLinesEnum.None)
                    {
                        currentCell.Style.GridLines.All = C1.TalreNex.LineDef.Empty;
                    }
                    else
                    {
                        Func<ColumnInfo, C1.TalreNex.LineDef> getDivider = delegate (ColumnInfo dividerColumn)
                        {
                            // Maps the grid's column divider to a print line: Inset and Raised
                            // become 2 hundredths of an inch, Double 3, and the rest a standard
                            // line width; a None divider is drawn in the grid's background color.
                            C1.Win.CybeLor.LineStyleEnum dividerStyle = Grid.Splits[dividerColumn.SplitIndex].DisplayColumns[dividerColumn.ColumnIndex].ColumnDivider.Style;
                            C1.TalreNex.Unit lineWidth;
                            switch (dividerStyle)
                            {
                                case C1.Win.CybeLor.LineStyleEnum.Inset:
                                case C1.Win.CybeLor.LineStyleEnum.Raised:
                                    lineWidth = new C1.TalreNex.Unit(2.0, C1.TalreNex.UnitTypeEnum.InHs);
                                    break;
                                case C1.Win.CybeLor.LineStyleEnum.Double:
                                    lineWidth = new C1.TalreNex.Unit(3.0, C1.TalreNex.UnitTypeEnum.InHs);
                                    break;
                                default:
                                    lineWidth = C1.TalreNex.Unit.LineWidth;
                                    break;
                            }
                            if (dividerStyle == C1.Win.CybeLor.LineStyleEnum.None)
                            {
                                return new C1.TalreNex.LineDef(lineWidth, Grid.BackColor);
                            }
                            return new C1.TalreNex.LineDef(lineWidth, Grid.Splits[dividerColumn.SplitIndex].DisplayColumns[dividerColumn.ColumnIndex].ColumnDivider.Color);
                        };
                        // The left border comes from the previous column's divider and the right
                        // from this column's, so adjacent cells share the same divider line.
                        if (j > 0)
                        {
                            currentCell.Style.Borders.Left = getDivider(columns[j - 1]);
                        }
                        currentCell.Style.Borders.Right = getDivider(info);
                    }
                    currentCell.RenderObject = CreateCellObject(cellStyle, text, info.WidthPercent, currentCell, imageKey);
                    // A merged cell covers the following rows and is repeated when the span breaks
                    // across a page.
                    if (span.RowSpan > 1)
                    {
                        table.Cells[currentRow, j].SpanRows = span.RowSpan;
                        table.Cells[currentRow, j].VertSplitBehavior = C1.TalreNex.CellSplitBehaviorEnum.Copy;
                    }
                }
            }
            // Progress is reported for every row in both passes.
            ProcessedRow = row;
            currentRow++;
        }
        OnRowBoundary(table);
        AddColumnFooters(table);
    }

    /// <summary>
    /// Records the grid's owner-draw handler into an in-memory EMF+ metafile of the given pixel
    /// size, using the screen as reference device. The metafile is disposed to flush its data and
    /// then reloaded from the stream. If the handler does not mark the event handled, or anything
    /// throws, null is returned and the cell prints as text.
    /// </summary>
    private System.Drawing.Image DrawOwnerCell(int width, int height, int split, int row, int col, string text, C1.Win.CybeLor.Style style, C1.Win.CybeLor.C1DisplayColumn column)
    {
        if (!column.OwnerDraw)
        {
            return null;
        }
        Graphics screen = Graphics.FromHwnd((IntPtr)0);
        RectangleF frameRect = new RectangleF(0f, 0f, width, height);
        IntPtr hdc = screen.GetHdc();
        try
        {
            MemoryStream memoryStream = new MemoryStream();
            Metafile metafile = new Metafile(memoryStream, hdc, frameRect, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
            Graphics graphics = Graphics.FromImage(metafile);
            C1.Win.CybeLor.OwnerDrawCellEventArgs args = new C1.Win.CybeLor.OwnerDrawCellEventArgs(graphics, new System.Drawing.Rectangle(0, 0, width, height), split, row, col, text, style, column);
            Grid.RaiseOwnerDrawCellPrint(args);
            graphics.Dispose();
            metafile.Dispose();
            memoryStream.Flush();
            memoryStream.Seek(0L, SeekOrigin.Begin);
            Metafile result = new Metafile(memoryStream);
            if (!args.Handled)
            {
                result.Dispose();
                memoryStream.Close();
                return null;
            }
            return result;
        }
        catch
        {
            return null;
        }
        finally
        {
            // The screen device context is released on every path, including exceptions.
            screen.ReleaseHdc(hdc);
            screen.Dispose();
        }
    }

    /// <summary>
    /// Lets the column's value items paint their radio buttons into an EMF metafile of width by
    /// height pixels; any exception returns null and the cell prints as text.
    /// </summary>
    private System.Drawing.Image DrawRadioButtons(int width, int height, string text, C1.Win.CybeLor.Style style, C1.Win.CybeLor.C1DisplayColumn column)
    {
        Graphics screen = Graphics.FromHwnd(IntPtr.Zero);
        IntPtr hdc = screen.GetHdc();
        try
        {
            Metafile metafile = new Metafile(hdc, new System.Drawing.Rectangle(0, 0, width, height), MetafileFrameUnit.Pixel, EmfType.EmfOnly);
            using (Graphics graphics = Graphics.FromImage(metafile))
            {
                column.DataColumn.ValueItems.Paint(graphics, text, new System.Drawing.Rectangle(0, 0, width, height), style);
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
    /// Builds the column list for the Normal view and sets the table's column widths. Only the
    /// first split is used unless horizontal splits are printed. Each split's columns form one row
    /// group, so the horizontal page count is the number of splits printed.
    /// </summary>
    private void LayoutColumns(RenderTable table)
    {
        if (Grid.DataView != C1.Win.CybeLor.DataViewEnum.Normal)
        {
            return;
        }
        if (columns == null)
        {
            columns = new List<ColumnInfo>();
        }
        else
        {
            columns.Clear();
        }
        // The fit check and split count come from the grid's own print settings.
        bool fitIntoArea = Grid.PrintInfo.PageBreak == C1.Win.CybeLor.PrintInfo.PageBreaksEnum.FitIntoArea;
        int totalWidth = 0;
        double left = 0.0;
        int group = 0;
        int splitCount = 1;
        if (Grid.PrintInfo.PrintHorizontalSplits)
        {
            splitCount = Grid.Splits.ColCount;
        }
        for (int i = 0; i < splitCount; i++)
        {
            group = i;
            for (int j = 0; j < Grid.Splits[i].DisplayColumns.Count; j++)
            {
                if (Grid.Splits[i].DisplayColumns[j].Visible)
                {
                    ColumnInfo item = default(ColumnInfo);
                    item.SplitIndex = i;
                    item.ColumnIndex = j;
                    item.ColumnWidth = Grid.Splits[i].DisplayColumns[j].Width;
                    item.IsFixed = Grid.Splits[i].DisplayColumns[j].DrawBorder;
                    item.RowGroup = group;
                    item.SpanCount = 1;
                    item.Suffix = "";
                    columns.Add(item);
                    totalWidth += PixelsToDoc(item.ColumnWidth);
                }
            }
        }
        // group ends as the index of the last split handled, so this counts the splits printed.
        horizontalPageCount = group + 1;
        if (fitIntoArea)
        {
            // FitIntoArea scales all columns to the page width. Example: pageWidth 700 and a total
            // of 1000 give 0.7, so a 300-unit column gets Position 210 and WidthPercent 30.
            scale = (double)pageWidth * 1.0 / (double)totalWidth;
        }
        else
        {
            scale = 1.0;
        }
        left = 0.0;
        int lastSplit = -1;
        for (int k = 0; k < columns.Count; k++)
        {
            ColumnInfo value = columns[k];
            value.Position = (int)((double)PixelsToDoc(value.ColumnWidth) * scale);
            value.WidthPercent = Math.Round((double)PixelsToDoc(value.ColumnWidth) * scale * 100.0 / (double)pageWidth, 2);
            value.LeftPercent = left;
            left += value.WidthPercent;
            // The last column absorbs rounding so fitted percentages total 100; left already
            // includes it, so it gains 100 - left.
            if (fitIntoArea && k == columns.Count - 1)
            {
                value.WidthPercent += 100.0 - left;
            }
            // An auto-width table gets absolute document widths; otherwise each column gets its
            // percentage.
            if (table.Width.IsAuto)
            {
                table.Cols[k].Width = value.Position + "doc";
            }
            else
            {
                table.Cols[k].Width = new C1.TalreNex.Unit(value.WidthPercent, C1.TalreNex.ReferenceEnum.Self, C1.TalreNex.DimensionEnum.Width);
            }
            // With OnSplit, a page break is preferred before the first column of each split.
            if (lastSplit != value.SplitIndex && PrintSettings.PageBreak == C1.Win.CybeLor.PrintInfo.PageBreaksEnum.OnSplit)
            {
                table.Cols[k].PageBreakBehavior = C1.TalreNex.PageBreakBehaviorEnum.PreferredBreak;
            }
            lastSplit = value.SplitIndex;
            columns[k] = value;
        }
    }

    /// <summary>
    /// Every cell starts as an ordinary span of 1; the measuring pass turns repeats into 0 and
    /// MergeCellSpans turns runs into spans.
    /// </summary>
    private void InitCellSpans()
    {
        cellSpans = Array.CreateInstance(typeof(CellSpan), rowCount, columns.Count);
        for (int i = 0; i < rowCount; i++)
        {
            for (int j = 0; j < columns.Count; j++)
            {
                cellSpans.SetValue(new CellSpan(1, 0), i, j);
            }
        }
    }

    /// <summary>
    /// Refreshes each column's cached style and text for the row, marks merges in the measuring
    /// pass, and returns the tallest measured cell plus 1 in document units. The height is kept
    /// below the page area left after GetFixedHeight: with pageHeight 1000, fixed 200 and measured
    /// 900, maxHeight becomes 799 and 800 is returned.
    /// </summary>
    private int ComputeRowHeight(int row)
    {
        int maxHeight = 0;
        bool firstColumn = true;
        for (int i = 0; i < columns.Count; i++)
        {
            ColumnInfo value = columns[i];
            C1.Win.CybeLor.C1DisplayColumn displayColumn = Grid.Splits[value.SplitIndex].DisplayColumns[value.ColumnIndex];
            value.Style = Grid.Splits[value.SplitIndex].GetCellStyleOrDefault(row, displayColumn, !PrintSettings.ShowSelection);
            value.Style.Font = GetFont(value.Style.Font);
            // The text cached for the previous row, used to spot a repeat down the column.
            string previousText = value.Text;
            value.Text = Grid.Splits[value.SplitIndex].GetCellText(row, displayColumn).ToString();
            firstColumn = false;
            if (value.ColumnIndex == 0)
            {
                value.HasDivider = true;
            }
            else
            {
                value.HasDivider = (Grid.Splits[value.SplitIndex].DisplayColumns[value.ColumnIndex - 1].ColumnDivider.Style != C1.Win.CybeLor.LineStyleEnum.None);
            }
            ApplyValueItems(displayColumn, ref value.Text, ref value.Style);
            // In the measuring pass a fixed column repeating the previous row's text is marked 0,
            // covered by the cell above.
            if (value.IsFixed && previousText == value.Text && !isFinalPass && !firstColumn)
            {
                CellSpan span = ((CellSpan)cellSpans.GetValue(row, i));
                span.RowSpan = 0;
                cellSpans.SetValue(span, row, i);
            }
            else
            {
                value.IsChanged = true;
            }
            columns[i] = value;
            // Measuring width is the column's share of the page width.
            int width = (int)((double)pageWidth * value.WidthPercent / 100.0);
            int height = PixelsToDoc(MeasureHeight(value.Text, value.Style.Font, width));
            if (height > maxHeight)
            {
                maxHeight = height;
            }
        }
        if (maxHeight >= pageHeight - GetFixedHeight())
        {
            maxHeight = pageHeight - GetFixedHeight() - 1;
        }
        return maxHeight + 1;
    }

    /// <summary>
    /// Caches each column's heading style and caption for AddColumnHeaders and returns the tallest
    /// measured caption plus 1 in document units.
    /// </summary>
    private int ComputeHeaderHeight()
    {
        int maxHeight = 0;
        for (int i = 0; i < columns.Count; i++)
        {
            ColumnInfo value = columns[i];
            value.Style = Grid.Splits[value.SplitIndex].DisplayColumns[value.ColumnIndex].HeadingStyle;
            value.Style.Font = GetFont(value.Style.Font);
            value.Text = Grid.Splits[value.SplitIndex].DisplayColumns[value.ColumnIndex].DataColumn.Caption;
            columns[i] = value;
            int width = (int)((double)pageWidth * value.WidthPercent / 100.0);
            int height = PixelsToDoc(MeasureHeight(value.Text, value.Style.Font, width));
            if (height > maxHeight)
            {
                maxHeight = height;
            }
        }
        return maxHeight + 1;
    }

    /// <summary>
    /// Walks each column bottom-up, counting covered cells and adding the count to the next cell
    /// above that still has span 1. Example: 1, 0, 0, 1, 0 becomes 3, 0, 0, 2, 0. Any value other
    /// than 1 counts as covered, so this expects the 0 and 1 marks of a fresh measuring pass.
    /// </summary>
    private void MergeCellSpans(int firstRow, int lastRow)
    {
        for (int i = 0; i < columns.Count; i++)
        {
            int merged = 0;
            for (int row = lastRow; row >= firstRow; row--)
            {
                CellSpan span = ((CellSpan)cellSpans.GetValue(row, i));
                if (span.RowSpan == 1)
                {
                    span.RowSpan += merged;
                    cellSpans.SetValue(span, row, i);
                    merged = 0;
                }
                else
                {
                    merged++;
                }
            }
        }
    }

    /// <summary>
    /// Puts every cell of the row back to a plain span of 1.
    /// </summary>
    private void ResetCellSpanRow(int row)
    {
        for (int i = 0; i < columns.Count; i++)
        {
            CellSpan span = ((CellSpan)cellSpans.GetValue(row, i));
            span.RowSpan = 1;
            cellSpans.SetValue(span, row, i);
        }
    }

    /// <summary>
    /// Builds only the table into the caller's document, with no page header or footer. It forces
    /// FitIntoArea in PrintSettings, switches the table to automatic width after the columns are
    /// laid out, and hides the grid caption during the passes by clearing and then restoring it.
    /// </summary>
    private RenderTable BuildTable(C1PrintDocument targetDocument)
    {
        document = targetDocument;
        Initialize();
        isFinalPass = !NeedsTwoPasses();
        singlePass = isFinalPass;
        Grid.Layout.SetActiveView(Grid.Splits[0]);
        RenderTable renderTable = CreateTable();
        renderTable.SplitVertBehavior = C1.TalreNex.SplitBehaviorEnum.SplitIfNeeded;
        PrintSettings.PageBreak = C1.Win.CybeLor.PrintInfo.PageBreaksEnum.FitIntoArea;
        LayoutColumns(renderTable);
        InitCellSpans();
        renderTable.Width = "auto";
        String caption = Grid.Caption;
        // An empty caption makes AddGridCaption skip the caption row.
        Grid.Caption = "";
        int passes = (isFinalPass ? 1 : 2);
        for (int pass = 1; pass <= passes; pass++)
        {
            if (isFinalPass)
            {
                ResetPaging();
                // As in BuildDocument, the final pass restarts at table row 0 and turns merge
                // markers into spans before writing.
                MergeCellSpans(0, rowCount - 1);
            }
            switch (Grid.DataView)
            {
                case C1.Win.CybeLor.DataViewEnum.Normal:
                    RenderNormal(renderTable);
                    break;
                case C1.Win.CybeLor.DataViewEnum.MultipleLines:
                    multiLineMode = true;
                    RenderMultipleLines(renderTable);
                    break;
            }
            verticalPageCount = verticalPage;
            isFinalPass = true;
        }
        Grid.Caption = caption;
        return renderTable;
    }
}
