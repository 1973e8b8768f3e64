/*
 * Builds and runs the viewer's parameter input panel, and prints or exports the loaded document.
 * RebuildParameterPanel makes one editor per visible parameter of documentSource.
 * ValidateParameters commits those editors, asks the source to validate, and maps any errors back
 * onto the matching editors. Print and PageSetup drive the WinForms print dialogs from the shared
 * printerSettings and the PageSettings property. ExportToXps has to call PrepareXpsDevice first,
 * then draw each page through DrawPageToXps, then call CloseXpsPrintJob. These steps share the
 * fields comStreamProxy, comStream, xpsPackageTarget, d2dPrintControl and dpiScaleX/dpiScaleY,
 * which exist only during one export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using C1.Util.DX;
using C1.Util.DX.Direct2D;
using C1.Util.DX.DXGI;
using C1.Util.DX.Storage;
using C1.Util.Win;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Util;
using C1.Win.BrataRel;
using C1.Win.DxToolkit;

namespace C1.Win.FlexViewer
{
    public partial class C1FlexViewerPane : C1.Win.DxToolkit.DxControl, ISupportInitialize, INotifyPropertyChanged, IC1HighlightingManager, C1.Win.C1Themes.Shared.IC1ThemeControl
    {
        private void BuildParameterPanel(CommandElement element)
        {
            // Sets up the parameter UI once. inputPanel is a hidden child control, and its layout
            // and font events keep the editors sized and refreshed. paramSplitter and paramPanel
            // are hidden view elements placed in the given element.
            customControls = new List<ParameterEditor>();
            inputPanel = new C1.Win.BrataRel.BrataRel();
            inputPanel.Visible = false;
            // LayoutCompleted is the only place where editor widths are pushed down, so this
            // handler must be attached before any editors are built.
            inputPanel.LayoutCompleted += this.OnInputPanelLayoutCompleted;
            inputPanel.FontChanged += this.OnInputPanelFontChanged;
            Controls.Add(inputPanel);
            paramSplitter = new PanelSplitter(true);
            paramSplitter.IsVisible = false;
            // With Near alignment the panel takes column argument 0 and the splitter 1. Otherwise
            // the values of ActionSearch and ActionSave are used as those arguments.
            bool isNear = panelAlignment == FlexViewerPanelAlignment.Near;
            element.AddAt(paramSplitter, 0, isNear ? 1 : ActionSave);
            // Both the splitter and the panel sit at first coordinate 0 and are spanned 3 by 1.
            element.SetSpan(paramSplitter, 3, 1);
            paramPanel = new ViewElement();
            paramPanel.IsVisible = false;
            element.AddAt(paramPanel, 0, isNear ? 0 : ActionSearch);
            element.SetSpan(paramPanel, 3, 1);
        }
        private void OnInputPanelFontChanged(object sender, EventArgs e)
        {
            // Re-runs OnAttached on every current editor after the panel font changes.
            foreach (ParameterEditor editor in customControls)
            {
                editor.OnAttached();
            }
        }
        private void OnInputPanelLayoutCompleted(object sender, EventArgs e)
        {
            // Converts the scroll panel width from scaled pixels to unscaled units, rounded to
            // nearest. For example, 412 at a factor of 1.25 gives 329.6, plus 0.5, truncated to
            // 330. It then subtracts the group indent on both sides, so with GroupIndent 10 the
            // width is 310.
            int width = (int)(inputPanel.GetScrollPanelWidth() / DisplayScale.Factor + 0.5f);
            width -= inputPanel.GroupIndent * 2;
            // The cached groupIndentWidth skips work when a layout pass leaves the usable width
            // unchanged. Only a real change resizes every editor and the apply button.
            if (groupIndentWidth != width)
            {
                groupIndentWidth = width;
                foreach (ParameterEditor editor in customControls)
                {
                    editor.SetWidth(width);
                }
                inputButton.Width = width;
            }
        }
        private void ClearParameterEditors()
        {
            // Resetting the cached width to 0 makes the next layout pass differ from it, which
            // pushes the width to the newly built editors.
            groupIndentWidth = 0;
            customControls.Clear();
            inputPanel.Items.Clear(true);
            headerGroup = null;
            inputButton = null;
        }
        private void RebuildParameterPanel()
        {
            // Discards all previous editors and panel items before rebuilding, so repeated calls
            // never duplicate components.
            this.ClearParameterEditors();
            InputComponentCollection items = inputPanel.Items;
            headerGroup = new InputGroupHeader();
            headerGroup.BackColor = ParamHeaderBackColor;
            headerGroup.ForeColor = ParamHeaderForeColor;
            headerGroup.Padding = new Padding(0, 0, 0, 4);
            headerGroup.Text = ParameterStrings.ParametersHeader;
            // The header group is added first, so it stays above all editors in the panel's item
            // order.
            items.Add(headerGroup);
            foreach (Parameter parameter in documentSource.Parameters)
            {
                // Hidden parameters get no editor. They are also absent from customControls, so
                // validation errors for them find no target.
                if (!parameter.Hidden)
                {
                    ParameterEditor editor = null;
                    // MultiValue wins over DataType: a list of allowed values gives a menu editor,
                    // and free input gives a multi-line text editor. A single value with allowed
                    // values gets a combo box. Only otherwise is the editor picked by DataType.
                    if (parameter.MultiValue)
                    {
                        if (parameter.AllowedValues != null)
                        {
                            editor = new MenuParameterEditor();
                        }
                        else
                        {
                            editor = new MultiLineTextEditor();
                        }
                    }
                    else if (parameter.AllowedValues != null)
                    {
                        editor = new ComboBoxParameterEditor();
                    }
                    else
                    {
                        switch (parameter.DataType)
                        {
                            case ParameterType.Boolean:
                                editor = new BooleanRadioEditor();
                                break;
                            case ParameterType.Date:
                                editor = new DateEditor();
                                break;
                            case ParameterType.DateTime:
                                editor = new DateTimeEditor();
                                break;
                            case ParameterType.Float:
                                editor = new DoubleEditor();
                                break;
                            case ParameterType.Integer:
                                editor = new IntegerEditor();
                                break;
                            case ParameterType.String:
                                editor = new StringEditor();
                                break;
                            case ParameterType.Time:
                                editor = new TimeEditor();
                                break;
                        }
                    }
                    // A DataType with no matching case leaves editor null, and that parameter is
                    // silently skipped.
                    if (editor != null)
                    {
                        editor.Parameter = parameter;
                        editor.Pane = this;
                        // ColumnWidth receives the editor's position in customControls: 0 for the
                        // first editor, 1 for the next. ValidateParameters compares it to find
                        // which editor an error belongs to.
                        editor.ColumnWidth = customControls.Count;
                        customControls.Add(editor);
                        // Parameter and Pane must be set before BuildComponents and LoadValue,
                        // because both work from the assigned parameter. The components go into
                        // the same item collection after the header.
                        editor.BuildComponents(items);
                        editor.LoadValue();
                    }
                }
            }
            if (customControls.Count > 0)
            {
                // Only the last editor shows a separator, dividing the editors from the apply
                // button added below.
                customControls[customControls.Count - 1].ShowSeparator = true;
            }
            inputButton = new InputButton();
            inputButton.Text = ParameterStrings.ApplyParameters;
            inputButton.Padding = new Padding(0, 4, 0, 8);
            inputButton.Click += (object sender, EventArgs e) => this.OnApplyParametersClicked();
            items.Add(inputButton);
        }
        /// <summary>
        /// With a null editor, every editor is committed and all errors are reported, and focus
        /// moves to the first editor with an error. With a specific editor, only errors for that
        /// editor are shown. Returns true when there are no errors. Any exception is swallowed and
        /// the method returns false.
        /// </summary>
        internal bool ValidateParameters(ParameterEditor editor)
        {
            // allCommitted gates the whole source-side validation. If any editor fails TryCommit,
            // documentSource.ValidateParameters is never called and only the editors' own errors
            // count.
            bool allCommitted = true;
            bool hasErrors = false;
            try
            {
                // In the single-editor path TryCommit is not called. The result starts from that
                // editor's current HasError, and the source validation still runs.
                if (editor != null)
                {
                    hasErrors = editor.HasError;
                }
                else
                {
                    foreach (ParameterEditor current in customControls)
                    {
                        if (!current.TryCommit())
                        {
                            allCommitted = false;
                        }
                        // Only the first editor found with an error takes focus. Later errors
                        // still set allCommitted false but leave focus where it is.
                        if (current.HasError && !hasErrors)
                        {
                            hasErrors = true;
                            current.FocusFirst();
                        }
                    }
                }
                if (allCommitted)
                {
                    C1.Win.BrataRel.BrataRel panel = inputPanel;
                    InputComponent focused = panel.FocusedComponent;
                    // The panel is disabled while the source validates, so no input can change
                    // values mid-validation. The finally block re-enables it even if validation
                    // throws.
                    panel.Enabled = false;
                    List<ParameterValidationError> errors;
                    try
                    {
                        errors = documentSource.ValidateParameters();
                    }
                    finally
                    {
                        panel.Enabled = true;
                    }
                    // Focus is restored to the component that had it before disabling, because
                    // disabling the panel can move focus away.
                    if (focused != null)
                    {
                        focused.Focus();
                    }
                    if (errors != null && errors.Count > 0)
                    {
                        foreach (ParameterValidationError error in errors)
                        {
                            ParameterEditor target = null;
                            // Finds the editor whose Parameter is the same object as the error's
                            // parameter, by reference equality.
                            foreach (ParameterEditor candidate in customControls)
                            {
                                if (candidate.Parameter == error.Parameter)
                                {
                                    target = candidate;
                                    break;
                                }
                            }
                            if (target != null)
                            {
                                // In the commit-all path every matched editor without an error
                                // shows the message, and the first one reached takes focus if no
                                // editor error came earlier.
                                if (editor == null)
                                {
                                    if (!target.HasError)
                                    {
                                        target.ShowError(error.ErrorMessage);
                                    }
                                    if (!hasErrors)
                                    {
                                        hasErrors = true;
                                        target.FocusFirst();
                                    }
                                }
                                else if (target.ColumnWidth == editor.ColumnWidth)
                                {
                                    if (target.HasError)
                                    {
                                        break;
                                    }
                                    target.ShowError(error.ErrorMessage);
                                    break;
                                }
                            }
                        }
                        // Any error from the source makes the result false, even when it matched
                        // no visible editor or belonged to an editor other than the one given.
                        hasErrors = true;
                    }
                    // After source validation every editor reloads its value inside one update
                    // batch, so values the source changed show up without a redraw per editor.
                    panel.BeginUpdate();
                    foreach (ParameterEditor current in customControls)
                    {
                        current.LoadValue();
                    }
                    panel.EndUpdate();
                }
            }
            catch
            {
                // Any exception, from an editor or from the source, turns into a false result, so
                // callers only see a pass or fail answer.
                hasErrors = true;
            }
            return !hasErrors;
        }
        private void OnApplyParametersClicked()
        {
            // Clicks while the source is busy are ignored. The null argument commits and checks
            // every editor; the pane only re-renders and takes focus back after all of them pass.
            if (!documentSource.IsBusy && this.ValidateParameters(null))
            {
                this.WaitRenderTask();
                Focus();
            }
        }
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PrintJobName
        {
            // A null or empty value here makes GetPrintJobName fall back to a name built from the
            // document.
            get { return printJobNameOverride; }
            set { printJobNameOverride = value; }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PageSettings PageSettings
        {
            get
            {
                // Before any pages exist the printer's default page settings are returned, not the
                // document's.
                if (!hasPages)
                {
                    return printerSettings.DefaultPageSettings;
                }
                C1PageSettings documentSettings = documentSource.PageSettings;
                PageSettings result = documentSettings.ToPageSettings(printerSettings);
                // A custom paper size from the document is swapped for a printer-listed paper that
                // Utils.SamePaperSizes treats as equal, so the printer gets a size it knows.
                if (result.PaperSize.Kind == PaperKind.Custom)
                {
                    PaperSize paperSize = result.PaperSize;
                    Size size = new Size(paperSize.Width, paperSize.Height);
                    bool found = false;
                    foreach (PaperSize candidate in printerSettings.PaperSizes)
                    {
                        if (Utils.SamePaperSizes((C1.Win.Interop.Size)new System.Drawing.SizeF(candidate.Width, candidate.Height), (C1.Win.Interop.Size)size))
                        {
                            result.PaperSize = candidate;
                            found = true;
                            break;
                        }
                    }
                    // If no printer paper matches, the orientation flag is made to agree with the
                    // document dimensions. For example, width 11 and height 8.5 with Landscape
                    // false means width > height, so the result becomes landscape and its paper
                    // width and height are swapped.
                    if (!found)
                    {
                        double width = documentSettings.Width;
                        double height = documentSettings.Height;
                        bool landscape = documentSettings.Landscape;
                        if (landscape ? width < height : width > height)
                        {
                            result.Landscape = !landscape;
                            int swap = result.PaperSize.Width;
                            result.PaperSize.Width = result.PaperSize.Height;
                            result.PaperSize.Height = swap;
                        }
                    }
                }
                return result;
            }
            set
            {
                // Assignments are ignored when there are no pages or IsLoaded is true. Otherwise
                // the new values are copied into the source's settings object, which is then
                // assigned back. PropertyChanged fires and the method waits for the re-render.
                if (this.HasPages && !IsLoaded)
                {
                    C1PageSettings documentSettings = documentSource.PageSettings;
                    documentSettings.AssignFrom(value);
                    documentSource.PageSettings = documentSettings;
                    OnPropertyChanged("PageSettings");
                    this.WaitRenderTask();
                }
            }
        }
        #endregion
        #region Methods
        public bool PageSetup()
        {
            // Returns false without showing a dialog when there is nothing paginated to set up or
            // IsLoaded is true. Callers must treat false as both "not shown" and "cancelled".
            if (!hasPages || !Paginated || IsLoaded)
            {
                return false;
            }
            using (PrintDocument document = PrintHelpers.CreatePrintDocument(PageSettings, printerSettings))
            {
                using (PageSetupDialog dialog = new PageSetupDialog())
                {
                    dialog.Document = document;
                    bool accepted = PrintHelpers.ShowPageSetup(dialog, this.FindForm()) == System.Windows.Forms.DialogResult.OK;
                    if (accepted)
                    {
                        // Going through the PageSettings setter applies the dialog result to the
                        // document source and waits for the re-render.
                        PageSettings = document.DefaultPageSettings;
                    }
                    return accepted;
                }
            }
        }
        public bool Print()
        {
            if (!hasPages || !Paginated || IsLoaded)
            {
                return false;
            }
            // settings refers to the shared printerSettings object, so the range values written
            // here stay on it after the method returns.
            PrinterSettings settings = printerSettings;
            settings.MinimumPage = 1;
            settings.MaximumPage = pageCount;
            settings.FromPage = settings.MinimumPage;
            settings.ToPage = settings.MaximumPage;
            settings.PrintRange = PrintRange.AllPages;
            // currentPage2 is zero-based, so the default range is the current page in one-based
            // numbering: index 4 prints page 5. This default is used when the dialog's choice is
            // CurrentPage.
            int fromPage = currentPage2 + 1;
            int toPage = fromPage;
            PrintRange range;
            C1PrintOptions options;
            C1PrintManager printManager;
            bool result;
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings = settings;
                document.DefaultPageSettings = PageSettings;
                using (PrintDialog dialog = new PrintDialog())
                {
                    dialog.AllowSomePages = true;
                    dialog.AllowPrintToFile = false;
                    dialog.AllowCurrentPage = true;
                    // The extended print dialog is used except on Windows 11.
                    dialog.UseEXDialog = !Win32.IsWin11();
                    dialog.Document = document;
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    settings = document.PrinterSettings;
                }
            }
            range = settings.PrintRange;
            // All pages maps to 1..pageCount. CurrentPage keeps the default from above. Any other
            // choice, such as a page range or a selection, uses the dialog's FromPage and ToPage.
            if (range == PrintRange.AllPages)
            {
                fromPage = 1;
                toPage = pageCount;
            }
            else if (range != PrintRange.CurrentPage)
            {
                fromPage = settings.FromPage;
                toPage = settings.ToPage;
            }
            // The range is clamped to the document. For example, From 0 and To 50 on 12 pages
            // becomes 1..12. From 15 on 12 pages becomes 15..12, which is empty, and the method
            // returns false without printing.
            if (fromPage < 1)
            {
                fromPage = 1;
            }
            if (toPage > pageCount)
            {
                toPage = pageCount;
            }
            if (fromPage > toPage)
            {
                return false;
            }
            // The page range, job name and chosen printer settings come from the dialog.
            // Turn-over, scaling, dialog omission and image scaling are copied from the source's
            // default print options. The page settings are rebuilt for the chosen printer, or null
            // when the source has none.
            options = new C1PrintOptions()
            {
                OutputRange = new OutputRange(fromPage, toPage),
                PrintJobName = this.GetPrintJobName(),
                IsTurnOver = documentSource.DefaultPrintOptions.IsTurnOver,
                PageScaling = documentSource.DefaultPrintOptions.PageScaling,
                OmitPrintDialog = documentSource.DefaultPrintOptions.OmitPrintDialog,
                ImagesScaleFactor = documentSource.DefaultPrintOptions.ImagesScaleFactor,
                PrinterSettings = settings,
                PageSettings = documentSource.PageSettings?.ToPageSettings(settings)
            };
            // SsrsMode documents print through metafiles; all others print through the Direct2D
            // print manager.
            if (SsrsMode)
            {
                printManager = new C1MetafilePrintManager { DocumentSource = documentSource, Options = options };
            }
            else
            {
                C1DXPrintManager dxPrintManager = new C1DXPrintManager
                {
                    DocumentSource = documentSource,
                    Options = options
                };
                printManager = dxPrintManager;
            }
            result = true;
            // isDpiAware is true only for the duration of the print call. The catch block makes
            // sure a failure is reported through OnOperationError instead of propagating, and the
            // flag is still reset.
            isDpiAware = true;
            try
            {
                printManager.Print();
            }
            catch (Exception ex)
            {
                OnOperationError(new OperationErrorEventArgs(this, ex, FlexViewerErrorOperation.Print));
                result = false;
            }
            isDpiAware = false;
            return result;
        }
        private string GetPrintJobName()
        {
            // A non-empty override is used exactly as given. Otherwise the document name, or the
            // fixed fallback when that is empty, is inserted into the localized format string.
            string name = printJobNameOverride;
            if (String.IsNullOrEmpty(name))
            {
                name = documentSource.DocumentName;
                if (String.IsNullOrEmpty(name))
                {
                    name = "C1FlexViewer";
                }
                name = String.Format(MiscStrings.PrintJobNameFmt, name);
            }
            return name;
        }
        public bool ExportToXps(string filePath)
        {
            // FileMode.Create creates or truncates the file before export starts, so a failed
            // export leaves an empty or partial file at the path.
            System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            bool result = false;
            try
            {
                // The file overload only reports success as a bool; the stream overload tells
                // which XPS flavour was written.
                result = this.ExportToXps(stream) != FlexViewerXpsType.Unknown;
            }
            finally
            {
                stream.Dispose();
            }
            return result;
        }
        public FlexViewerXpsType ExportToXps(System.IO.Stream stream)
        {
            // Export needs paginated, loaded-complete, non-SSRS content, and returns Unknown
            // without touching the stream otherwise.
            if (!this.hasPages || !Paginated || IsLoaded || SsrsMode)
            {
                return FlexViewerXpsType.Unknown;
            }
            IGraphicsContext context = this;
            if (!IsDxSupported)
            {
                // Without Direct2D support a warning is shown only while the control is not
                // disposed, and the result is Unknown either way.
                if (!IsDisposed)
                {
                    MessageBox.Show(C1.Win.FlexViewer.Localization.Strings.Misc.XpsExportRequiresDirect2D11, MiscStrings.ErrorMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return FlexViewerXpsType.Unknown;
            }
            // A failed page draw sets AntialiasEnabled, so a later export discards the device
            // resources and recreates them before drawing again.
            if (context.AntialiasEnabled)
            {
                DiscardDeviceResources();
            }
            if (dxGraphics == null)
            {
                CreateDeviceResources();
            }
            // The proxy wraps the caller's stream so PrepareXpsDevice can hand it to the package
            // target as the output stream. It is released in the finally block whether or not the
            // export succeeds.
            comStreamProxy = new ComStreamProxy(stream);
            bool succeeded = false;
            try
            {
                if (this.PrepareXpsDevice(context, true))
                {
                    DeviceContext deviceContext = DeviceContext.Create(context.Device, DeviceContextOptions.None);
                    // Each page is recorded into its own command list and added to the print
                    // control at the size computed in PrepareXpsDevice. succeeded is reset per
                    // page, so it reflects the last page drawn.
                    for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
                    {
                        CommandList commandList = CommandList.Create(deviceContext);
                        deviceContext.SetTarget(commandList);
                        deviceContext.BeginDraw();
                        this.DrawPageToXps(deviceContext, pageIndex);
                        succeeded = false;
                        if (deviceContext.EndDraw(true))
                        {
                            commandList.Close();
                            d2dPrintControl.AddPage(commandList, new C1.Util.DX.Size2F(dpiScaleX, dpiScaleY));
                            succeeded = true;
                        }
                        commandList.Dispose();
                        // The first page that fails to finish drawing stops the loop. The
                        // remaining pages are not added and the export reports Unknown.
                        if (!succeeded)
                        {
                            context.AntialiasEnabled = true;
                            break;
                        }
                    }
                    deviceContext.Dispose();
                    // CloseXpsPrintJob can still turn success into failure if closing the print
                    // control throws. With zero pages the loop never runs, succeeded stays false,
                    // and the job is disposed without being closed.
                    this.CloseXpsPrintJob(ref succeeded);
                }
            }
            finally
            {
                DXUtil.Dispose(ref comStreamProxy);
            }
            if (!succeeded)
            {
                return FlexViewerXpsType.Unknown;
            }
            // xpsOutputType is detected once in PrepareXpsDevice and kept in the field, so later
            // exports return the same value.
            return xpsOutputType;
        }
        private bool PrintWithMetafile()
        {
            // The same dialog flow as Print, but the chosen range is not read back and the options
            // carry only the job name and printer settings. Output always goes through the
            // metafile print manager.
            PrinterSettings settings = printerSettings;
            settings.MinimumPage = 1;
            settings.MaximumPage = pageCount;
            settings.FromPage = settings.MinimumPage;
            settings.ToPage = settings.MaximumPage;
            settings.PrintRange = PrintRange.AllPages;
            C1PrintOptions options;
            C1MetafilePrintManager printManager;
            bool result;
            using (PrintDocument document = new PrintDocument())
            {
                document.PrinterSettings = settings;
                document.DefaultPageSettings = PageSettings;
                using (PrintDialog dialog = new PrintDialog())
                {
                    dialog.AllowSomePages = true;
                    dialog.AllowPrintToFile = false;
                    dialog.UseEXDialog = true;
                    dialog.Document = document;
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                }
            }
            options = new C1PrintOptions()
            {
                PrintJobName = this.GetPrintJobName(),
                PrinterSettings = settings
            };
            printManager = new C1MetafilePrintManager
            {
                DocumentSource = documentSource,
                Options = options
            };
            result = true;
            try
            {
                printManager.Print();
            }
            catch (Exception ex)
            {
                OnOperationError(new OperationErrorEventArgs(this, ex, FlexViewerErrorOperation.Print));
                result = false;
            }
            return result;
        }
        private bool PrepareXpsDevice(IGraphicsContext context, bool toXpsWriter)
        {
            PrinterSettings settings = printerSettings;
            PageSettings pageSettings;
            IntPtr hDevMode;
            PaperSize paperSize;
            IntPtr devModePtr;
            Win32.DEVMODE devMode;
            PrintDocumentPackageTargetFactory factory;
            IntPtr streamPtr;
            int dpi;
            PrintControlProperties properties;
            // The export path picks an XPS-capable printer without asking the user. The printer
            // path shows a print dialog and takes the printer and page settings from it.
            if (toXpsWriter)
            {
                string printerName = "Microsoft XPS Document Writer";
                PrinterSettings.StringCollection installed = PrinterSettings.InstalledPrinters;
                bool found = false;
                for (int i = 0; i < installed.Count; i++)
                {
                    if (installed[i] == printerName)
                    {
                        found = true;
                        break;
                    }
                }
                // If the preferred printer name is not installed, every installed name whose
                // upper-cased form contains XPS is a candidate. The first candidate is taken, and
                // a later one replaces it only while the current choice lacks the substring tested
                // with Contains. If there is no candidate, the preferred name is kept anyway.
                if (!found)
                {
                    for (int i = 0; i < installed.Count; i++)
                    {
                        if (installed[i].ToUpper().Contains("XPS"))
                        {
                            if (!found || !printerName.Contains("Microsoft"))
                            {
                                printerName = installed[i];
                            }
                            found = true;
                        }
                    }
                }
                settings.PrinterName = printerName;
                pageSettings = PageSettings;
            }
            else
            {
                settings.MinimumPage = 1;
                settings.MaximumPage = pageCount;
                settings.FromPage = settings.MinimumPage;
                settings.ToPage = settings.MaximumPage;
                settings.PrintRange = PrintRange.AllPages;
                pageSettings = null;
                using (PrintDocument document = new PrintDocument())
                {
                    document.PrinterSettings = settings;
                    document.DefaultPageSettings = PageSettings;
                    using (PrintDialog dialog = new PrintDialog())
                    {
                        dialog.AllowSomePages = true;
                        dialog.AllowPrintToFile = false;
                        dialog.AllowCurrentPage = true;
                        dialog.UseEXDialog = true;
                        dialog.Document = document;
                        // Cancelling the dialog returns false before any native resources are
                        // allocated.
                        if (dialog.ShowDialog() != DialogResult.OK)
                        {
                            return false;
                        }
                        settings = document.PrinterSettings;
                        pageSettings = document.DefaultPageSettings;
                    }
                }
            }
            // GetHdevmode returns a new global memory handle holding a copy of the printer's
            // DEVMODE. It is locked, read and freed further down.
            hDevMode = settings.GetHdevmode();
            paperSize = pageSettings.PaperSize;
            // A custom paper size is replaced by a matching printer-listed paper, and that choice
            // is written into the DEVMODE so the print ticket carries it.
            if (paperSize.Kind == PaperKind.Custom)
            {
                Size size = new Size(paperSize.Width, paperSize.Height);
                foreach (PaperSize candidate in settings.PaperSizes)
                {
                    if (Utils.SamePaperSizes((C1.Win.Interop.Size)new System.Drawing.SizeF(candidate.Width, candidate.Height), (C1.Win.Interop.Size)size))
                    {
                        paperSize = candidate;
                        pageSettings.PaperSize = candidate;
                        pageSettings.CopyToHdevmode(hDevMode);
                        settings.SetHdevmode(hDevMode);
                        break;
                    }
                }
            }
            // PaperSize is in hundredths of an inch, so multiplying by 0.96 gives 1/96-inch units.
            // Letter at 850 by 1100 becomes 816 by 1056, and landscape swaps these to 1056 by 816.
            dpiScaleX = paperSize.Width * 0.96f;
            dpiScaleY = paperSize.Height * 0.96f;
            if (pageSettings.Landscape)
            {
                float swap = dpiScaleX;
                dpiScaleX = dpiScaleY;
                dpiScaleY = swap;
            }
            devModePtr = Win32.GlobalLock(hDevMode);
            devMode = (Win32.DEVMODE)Marshal.PtrToStructure(devModePtr, typeof(Win32.DEVMODE));
            // The DEVMODE byte count passed on is its public size plus the driver's private extra
            // bytes.
            comStream = this.CreateDevModeTicketStream(settings.PrinterName, devModePtr, devMode.dmSize + devMode.dmDriverExtra);
            Win32.GlobalUnlock(hDevMode);
            Win32.GlobalFree(hDevMode);
            factory = PrintDocumentPackageTargetFactory.Create();
            streamPtr = IntPtr.Zero;
            if (toXpsWriter)
            {
                streamPtr = ComStreamShadow.ToIntPtr(comStreamProxy);
            }
            // Only the export path passes a stream pointer for the output; the printer path passes
            // zero. The print ticket stream built from the DEVMODE goes to both.
            xpsPackageTarget = factory.CreateDocumentPackageTargetForPrintJob(settings.PrinterName, this.GetPrintJobName(), streamPtr, comStream);
            factory.Dispose();
            // On failure the ticket stream is released here, because CloseXpsPrintJob will not run
            // for this job.
            if (xpsPackageTarget == null)
            {
                comStream.Dispose();
                comStream = null;
                return false;
            }
            if (toXpsWriter && xpsOutputType == FlexViewerXpsType.Unknown)
            {
                // The output flavour is taken from the first package target type reported: OpenXPS
                // or XPS by GUID. Any other value leaves it Unknown.
                Guid[] targetTypes = xpsPackageTarget.GetPackageTargetTypes();
                if (targetTypes.Length != 0)
                {
                    if (targetTypes[0] == OpenXpsPackageTypeGuid)
                    {
                        xpsOutputType = FlexViewerXpsType.OpenXps;
                    }
                    else if (targetTypes[0] == storageId)
                    {
                        xpsOutputType = FlexViewerXpsType.Xps;
                    }
                }
            }
            // The raster DPI starts at DefaultPrintDpi. If the first tested dmFields bit is set
            // and dmPrintQuality is positive, that quality value is used. Otherwise, if the second
            // tested bit is set, dmYResolution is used.
            dpi = DefaultPrintDpi;
            if ((devMode.dmFields & 0x400) != 0 && devMode.dmPrintQuality > 0)
            {
                dpi = devMode.dmPrintQuality;
            }
            else if ((devMode.dmFields & 0x2000) != 0)
            {
                dpi = devMode.dmYResolution;
            }
            properties = new PrintControlProperties()
            {
                FontSubset = PrintFontSubsetMode.Default,
                RasterDPI = dpi,
                ColorSpace = ColorSpace.SRgb
            };
            d2dPrintControl = PrintControl.Create(context.Device, context.ImagingFactory, xpsPackageTarget.NativePointer, properties);
            // If the print control cannot be created, the package target and ticket stream are
            // released. A false return leaves no native job state behind.
            if (d2dPrintControl == null)
            {
                xpsPackageTarget.Dispose();
                xpsPackageTarget = null;
                comStream.Dispose();
                comStream = null;
                return false;
            }
            return true;
        }
        private ComStream CreateDevModeTicketStream(string printerName, IntPtr devMode, int devModeSize)
        {
            ComStream stream = null;
            IntPtr hGlobalStream = IntPtr.Zero;
            // Creates a memory-backed COM stream that frees its memory on release, and wraps it so
            // the caller can dispose it. The stream receives the print ticket produced from the
            // DEVMODE bytes.
            HResult result = Win32.CreateStreamOnHGlobal(IntPtr.Zero, true, ref hGlobalStream);
            result.CheckError();
            if (hGlobalStream != IntPtr.Zero)
            {
                stream = new ComStream(hGlobalStream);
            }
            IntPtr provider = IntPtr.Zero;
            result = Win32.PTOpenProvider(printerName, 1, ref provider);
            result.CheckError();
            result = Win32.PTConvertDevModeToPrintTicket(provider, devModeSize, devMode, 2, hGlobalStream);
            // On a failed conversion the stream is disposed and nulled before CheckError raises
            // the error.
            if (result.Code < 0)
            {
                stream.Dispose();
                stream = null;
            }
            result.CheckError();
            Win32.PTCloseProvider(provider);
            return stream;
        }
        private void DrawPageToXps(DeviceContext deviceContext, int pageIndex)
        {
            C1Page page = documentSource.GetPage(pageIndex);
            UnitTypeEnum units = page.Document.MeasurementUnits;
            // Page size in points is compared against the target page size in 1/96-inch units. The
            // page is scaled uniformly to fit and centred along the axis that has spare room.
            float pageWidth = (float)Unit.Convert(page.FullWidth, units, UnitTypeEnum.Point);
            float pageHeight = (float)Unit.Convert(page.FullHeight, units, UnitTypeEnum.Point);
            float targetWidth = dpiScaleX;
            float targetHeight = dpiScaleY;
            float factor = pageWidth / pageHeight;
            float offsetX = 0f;
            float offsetY = 0f;
            // A target relatively wider than the page means height limits the scale, and the
            // horizontal offset centres it. The offsets are divided by the scale because the
            // transform set below scales them too. For example, a 600 by 600 point page on 816 by
            // 1056 has a target ratio below 1, so the scale is 816/600 = 1.36 and offsetY = (1056
            // - 816)/2.72 ≈ 88.2 in page units.
            if (targetWidth / targetHeight > factor)
            {
                targetWidth = factor * targetHeight;
                factor = dpiScaleY / pageHeight;
                offsetX = (dpiScaleX - targetWidth) / (factor * 2f);
            }
            else
            {
                targetHeight = targetWidth / factor;
                factor = dpiScaleX / pageWidth;
                offsetY = (dpiScaleY - targetHeight) / (factor * 2f);
            }

            deviceContext.Transform = Matrix3x2.Scale(factor);
            // The DPI-aware and Printing flags are set only around this page draw. The transform
            // is reset to identity afterwards, so the shared device context starts clean for the
            // next page.
            isDpiAware = true;
            dxGraphics.Printing = true;
            dxGraphics.InitContext(deviceContext);
            page.Draw(dxGraphics, new C1.Win.Interop.Point(offsetX, offsetY), null, this, DrawAttrs.Default);
            dxGraphics.CleanUpContext();
            dxGraphics.Printing = false;
            isDpiAware = false;
            deviceContext.Transform = Matrix3x2.Identity;
        }
        private void CloseXpsPrintJob(ref bool succeeded)
        {
            // Close is called only after every page was added. An exception from it is reported as
            // a print error, and success is flipped through the ref argument.
            if (succeeded)
            {
                try
                {
                    d2dPrintControl.Close();
                }
                catch (Exception ex)
                {
                    OnOperationError(new OperationErrorEventArgs(this, ex, FlexViewerErrorOperation.Print));
                    succeeded = false;
                }
            }
            // The print control, ticket stream and package target are always released and nulled,
            // so the next export starts from a fresh PrepareXpsDevice.
            d2dPrintControl.Dispose();
            d2dPrintControl = null;
            comStream.Dispose();
            comStream = null;
            xpsPackageTarget.Dispose();
            xpsPackageTarget = null;
        }
        #endregion
        #region IC1ThemeControl Members
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ThemeChanged(object theme)
        {
            // The parameter panel is themed first. The scroll bar theme applier is created on
            // first use and cached in the graphics context's StrokeStyleSettings under the
            // DxScrollBar key.
            inputPanel.ThemeChanged(theme);
            ThemeStyling.ThemeApplier applier = (ThemeStyling.ThemeApplier)((IGraphicsContext)this).StrokeStyleSettings.GetOrAddItem("DxScrollBar", () =>
                new ThemeStyling.ThemeApplier()
            );
            // A null theme restores every pane colour and font to its default and resets the
            // scroll bar applier. A theme object is read once and applied to both the pane and the
            // applier.
            if (theme == null)
            {
                this.ResetAllThemeColors();
                applier.Reset();
                return;
            }
            ThemeReader reader = new ThemeReader(theme);
            this.ApplyStyleSettings(reader);
            applier.Apply(reader);
        }
        private void ResetAllThemeColors()
        {
            // All resets run inside one paneService update batch. The finally block ends the batch
            // even if a reset throws, so updates are never left suspended.
            paneService.BeginUpdate();
            try
            {
                // Setting these fonts to null returns them to their defaults, in the same way the
                // Reset methods below restore the colours.
                LoadingPageFont = null;
                ThumbPageNumFont = null;
                OutlineFont = null;
                ResetBackColor();
                ResetSplitterColor();
                ResetPageAreaBackColor();
                ResetPageFillColor();
                ResetLoadingPageForeColor();
                ResetFindMatchHighlightColor();
                ResetActiveFindMatchHighlightColor();
                ResetSelectionHighlightColor();
                ResetTouchGripBackColor();
                ResetTouchGripBorderColor();
                ResetOutlineAreaBackColor();
                ResetOutlineLineColor();
                ResetOutlineBackColorNormal();
                ResetOutlineBackColorHot();
                ResetOutlineBackColorHotSelected();
                ResetOutlineBackColorSelected();
                ResetOutlineForeColorNormal();
                ResetOutlineForeColorHot();
                ResetOutlineForeColorHotSelected();
                ResetOutlineForeColorSelected();
                ResetOutlineButtonForeColorNormal();
                ResetOutlineButtonBackColorNormal();
                ResetOutlineButtonBorderColorNormal();
                ResetOutlineButtonForeColorHot();
                ResetOutlineButtonBackColorHot();
                ResetOutlineButtonBorderColorHot();
                ResetOutlineButtonForeColorPressed();
                ResetOutlineButtonBackColorPressed();
                ResetOutlineButtonBorderColorPressed();
                ResetParamHeaderBackColor();
                ResetParamHeaderForeColor();
                ResetParamErrorForeColor();
                ResetThumbAreaBackColor();
                ResetThumbBackColorHot();
                ResetThumbBackColorSelected();
                ResetThumbBackColorPressed();
                ResetThumbPageNumBackColor();
                ResetThumbPageNumForeColor();
                ResetThumbPageAreaBackColor();
            }
            finally
            {
                paneService.EndUpdate();
            }
        }
        #endregion
    }
}
