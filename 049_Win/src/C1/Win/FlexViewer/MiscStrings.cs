using C1.Win.FlexViewer.Localization;

#nullable disable
namespace C1.Win.FlexViewer
{
  /// <summary>
  /// Defines the FlexViewer localizable strings.
  /// These strings get localized automatically depending on the current UI culture.
  /// </summary>
  public class MiscStrings
  {
    /// <summary>
    /// Each field is never null: its setter stores null as an empty string.
    /// </summary>
    private string export;
    private string exportingFmt;
    private string exportedFmt;
    private string errorFmt;
    private string errorMessageTitle;
    private string noMatchesFound;
    private string pageLoadingFmt;
    private string printJobNameFmt;
    private string printingRequiresDirect2D11;
    private string readyStatus;
    private string requiresWindows7PlatformUpdate;
    private string searching;

    /// <summary>
    /// Every string starts at its localized default, which is read from Strings.Misc when the
    /// object is created.
    /// </summary>
    internal MiscStrings()
    {
      this.ResetExport();
      this.ResetExportingFmt();
      this.ResetExportedFmt();
      this.ResetErrorFmt();
      this.ResetErrorMessageTitle();
      this.ResetNoMatchesFound();
      this.ResetPageLoadingFmt();
      this.ResetPrintJobNameFmt();
      this.ResetPrintingRequiresDirect2D11();
      this.ResetReadyStatus();
      this.ResetRequiresWindows7PlatformUpdate();
      this.ResetSearching();
    }

    /// <summary>
    /// Gets or sets the text displayed in the Export window caption.
    /// </summary>
    [C1Description("MiscStrings.Export", "Gets or sets the text displayed in the Export window caption.")]
    public string Export
    {
      get => this.export;
      // A null value is stored as an empty string, so readers never get null.
      set => this.export = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.Export" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeExport() => this.Export != Strings.Misc.Export;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.Export" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetExport() => this.Export = Strings.Misc.Export;

    /// <summary>
    /// Gets or sets the format string used for a notification about
    /// exporting the document.
    /// </summary>
    [C1Description("MiscStrings.ExportingFmt", "Gets or sets the format string used for a notification about exporting the document.")]
    public string ExportingFmt
    {
      get => this.exportingFmt;
      // A null value is stored as an empty string, so readers never get null.
      set => this.exportingFmt = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.ExportingFmt" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeExportingFmt() => this.ExportingFmt != Strings.Misc.ExportingFmt;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.ExportingFmt" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetExportingFmt() => this.ExportingFmt = Strings.Misc.ExportingFmt;

    /// <summary>
    /// The format string used for a notification about the document
    /// saved to a file.
    /// </summary>
    [C1Description("MiscStrings.ExportedFmt", "The format string used for a notification about the document saved to a file.")]
    public string ExportedFmt
    {
      get => this.exportedFmt;
      // A null value is stored as an empty string, so readers never get null.
      set => this.exportedFmt = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.ExportedFmt" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeExportedFmt() => this.ExportedFmt != Strings.Misc.ExportedFmt;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.ExportedFmt" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetExportedFmt() => this.ExportedFmt = Strings.Misc.ExportedFmt;

    /// <summary>
    /// Gets or sets the format string for showing errors in the StatusBar.
    /// </summary>
    [C1Description("MiscStrings.ErrorFmt", "Gets or sets the format string for showing errors in the StatusBar.")]
    public string ErrorFmt
    {
      get => this.errorFmt;
      // A null value is stored as an empty string, so readers never get null.
      set => this.errorFmt = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.ErrorFmt" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeErrorFmt() => this.ErrorFmt != Strings.Misc.ErrorFmt;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.ErrorFmt" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetErrorFmt() => this.ErrorFmt = Strings.Misc.ErrorFmt;

    /// <summary>
    /// Gets or sets the caption of the Error message box.
    /// </summary>
    [C1Description("MiscStrings.ErrorMessageTitle", "Gets or sets the caption of the Error message box.")]
    public string ErrorMessageTitle
    {
      get => this.errorMessageTitle;
      // A null value is stored as an empty string, so readers never get null.
      set => this.errorMessageTitle = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.ErrorMessageTitle" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeErrorMessageTitle() => this.ErrorMessageTitle != Strings.Misc.ErrorMessageTitle;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.ErrorMessageTitle" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetErrorMessageTitle() => this.ErrorMessageTitle = Strings.Misc.ErrorMessageTitle;

    /// <summary>
    /// Gets or sets the text displayed when no matches are found
    /// during the text search.
    /// </summary>
    [C1Description("MiscStrings.NoMatchesFound", "Gets or sets the text displayed when no matches are found during the text search.")]
    public string NoMatchesFound
    {
      get => this.noMatchesFound;
      // A null value is stored as an empty string, so readers never get null.
      set => this.noMatchesFound = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.NoMatchesFound" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeNoMatchesFound() => this.NoMatchesFound != Strings.Misc.NoMatchesFound;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.NoMatchesFound" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetNoMatchesFound() => this.NoMatchesFound = Strings.Misc.NoMatchesFound;

    /// <summary>
    /// Gets or sets the format string for a text message
    /// showing on the page being loaded.
    /// </summary>
    [C1Description("MiscStrings.PageLoadingFmt", "Gets or sets the format string for a text message showing on the page being loaded.")]
    public string PageLoadingFmt
    {
      get => this.pageLoadingFmt;
      // PageView formats this string with the 1-based page number as argument {0}. A null value is
      // stored as an empty string.
      set => this.pageLoadingFmt = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.PageLoadingFmt" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializePageLoadingFmt() => this.PageLoadingFmt != Strings.Misc.PageLoadingFmt;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.PageLoadingFmt" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetPageLoadingFmt() => this.PageLoadingFmt = Strings.Misc.PageLoadingFmt;

    /// <summary>
    /// Gets or sets the format string for the default print job name.
    /// </summary>
    [C1Description("MiscStrings.PrintJobNameFmt", "Gets or sets the format string for the default print job name.")]
    public string PrintJobNameFmt
    {
      get => this.printJobNameFmt;
      // A null value is stored as an empty string, so readers never get null.
      set => this.printJobNameFmt = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.PrintJobNameFmt" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializePrintJobNameFmt() => this.PrintJobNameFmt != Strings.Misc.PrintJobNameFmt;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.PrintJobNameFmt" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetPrintJobNameFmt() => this.PrintJobNameFmt = Strings.Misc.PrintJobNameFmt;

    /// <summary>
    /// Gets or sets the error message about not supporting printing
    /// on a machine without Direct2D 1.1.
    /// </summary>
    [C1Description("MiscStrings.PrintingRequiresDirect2D11", "Gets or sets the error message about not supporting printing on a machine without Direct2D 1.1.")]
    public string PrintingRequiresDirect2D11
    {
      get => this.printingRequiresDirect2D11;
      // A null value is stored as an empty string, so readers never get null.
      set => this.printingRequiresDirect2D11 = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.PrintingRequiresDirect2D11" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializePrintingRequiresDirect2D11() => this.PrintingRequiresDirect2D11 != Strings.Misc.PrintingRequiresDirect2D11;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.PrintingRequiresDirect2D11" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetPrintingRequiresDirect2D11() => this.PrintingRequiresDirect2D11 = Strings.Misc.PrintingRequiresDirect2D11;

    /// <summary>
    /// Gets or sets the status text displayed in the StatusBar when
    /// all operations are completed successfully.
    /// </summary>
    [C1Description("MiscStrings.ReadyStatus", "Gets or sets the status text displayed in the StatusBar when all operations are completed successfully.")]
    public string ReadyStatus
    {
      get => this.readyStatus;
      // A null value is stored as an empty string, so readers never get null.
      set => this.readyStatus = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.ReadyStatus" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeReadyStatus() => this.ReadyStatus != Strings.Misc.ReadyStatus;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.ReadyStatus" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetReadyStatus() => this.ReadyStatus = Strings.Misc.ReadyStatus;

    /// <summary>
    /// Gets or sets the error message text displayed if Direct2D 1.1 is not available.
    /// </summary>
    [C1Description("MiscStrings.RequiresWindows7PlatformUpdate", "Gets or sets the error message text displayed if Direct2D 1.1 is not available.")]
    public string RequiresWindows7PlatformUpdate
    {
      get => this.requiresWindows7PlatformUpdate;
      // A null value is stored as an empty string, so readers never get null.
      set => this.requiresWindows7PlatformUpdate = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.RequiresWindows7PlatformUpdate" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeRequiresWindows7PlatformUpdate() => this.RequiresWindows7PlatformUpdate != Strings.Misc.RequiresWindows7PlatformUpdate;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.RequiresWindows7PlatformUpdate" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetRequiresWindows7PlatformUpdate() => this.RequiresWindows7PlatformUpdate = Strings.Misc.RequiresWindows7PlatformUpdate;

    /// <summary>
    /// Gets or sets the status text displayed in the StatusBar while
    /// searching in the document.
    /// </summary>
    [C1Description("MiscStrings.Searching", "Gets or sets the status text displayed in the StatusBar while searching in the document.")]
    public string Searching
    {
      get => this.searching;
      // A null value is stored as an empty string, so readers never get null.
      set => this.searching = value ?? string.Empty;
    }

    /// <summary>
    /// Determines whether the <see cref="P:C1.Win.FlexViewer.MiscStrings.Searching" /> value has to be serialized.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal bool ShouldSerializeSearching() => this.Searching != Strings.Misc.Searching;

    /// <summary>
    /// Resets the <see cref="P:C1.Win.FlexViewer.MiscStrings.Searching" /> property value to default.
    /// It is used by the Visual Studio designer.
    /// </summary>
    protected internal void ResetSearching() => this.Searching = Strings.Misc.Searching;
  }
}
