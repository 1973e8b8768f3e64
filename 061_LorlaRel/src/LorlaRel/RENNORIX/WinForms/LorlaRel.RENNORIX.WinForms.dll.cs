/*
 * Edits a print template in a modal dialog: Execute picks a page or printer, copies the caller's
 * template into workTemplate, and loadTemplate turns the builder's layout elements into resizable
 * items in ctlTemplate, listed in tvStructure and cmbElements and edited through the inspector.
 * Entry i in builder, cmbElements, tvStructure and ctlTemplate stands for the same element, and
 * the move handlers shift all four together. Map items paint from off-screen viewers that a
 * one-shot timer builds after the dialog opens. Page changes go through setPrinter and
 * pageChanged. Saving rewrites image paths relative to the target folder before writing a
 * .ttktemplate file.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
  /// <summary>
  /// Besides the controls built in initControls, the fields carry the editing state: the two
  /// templates, the builder and print manager, the current page geometry, the defaults given to new
  /// elements, and the armed element type while one is being drawn.
  /// </summary>
  public class DRAROVEL_ControlPrintTemplateDesignerForm : DRAROVEL_ModalForm
  {
    /// <summary>
    /// imlSource keeps the twelve unscaled bitmaps in a set order; Execute passes it with imlIcons
    /// to GisScaleImageList, and the buttons, tvStructure and tvPalette all take their images from
    /// imlIcons by index, so that order must not change.
    /// </summary>
    internal ImageList imlSource;
    internal ImageList imlIcons;
    internal Panel pnlTop;
    internal ComboBox cmbPrinters;
    internal CheckBox chkLandscape;
    internal CheckBox chkWireframe;
    internal Button btnPreview;
    internal Panel pnlButtons;
    internal Button btnNew;
    internal Button btnOpen;
    internal Button btnSaveAs;
    internal Label lblProgress;
    internal OpenFileDialog dlgOpen;
    internal SaveFileDialog dlgSave;
    internal Panel pnlPages;
    /// <summary>
    /// pageControl holds the model and preview pages; its tab strip is made one pixel high in
    /// initControls, so the pages are switched only from code, such as the preview button handlers
    /// and loadTemplate.
    /// </summary>
    internal TabControl pageControl;
    internal TabPage tabModel;
    /// <summary>
    /// ctlTemplate holds one resizable item per element, reached by the same index as cmbElements;
    /// ApplyBounds, Invalidate and the Move and Delete calls all address items by that shared
    /// index.
    /// </summary>
    internal T_ControlPrintTemplate ctlTemplate;
    internal TabPage tabPreview;
    internal DRAROVEL_ControlPrintPreviewTemplateDesigner ctlPreview;
    internal Splitter splitter;
    internal Panel pnlRight;
    internal Panel pnlRightMargin;
    internal Panel pnlTools;
    internal Panel pnlStructure;
    internal Panel pnlStructureHeader;
    internal Label lblStructure;
    internal Button btnMoveUp;
    internal Button btnMoveDown;
    internal Button btnMoveBack;
    internal Button btnMoveFront;
    internal Button btnDelete;
    internal ToolTip toolTip;
    internal TreeView tvStructure;
    internal Panel pnlInspector;
    internal Panel pnlInspectorHeader;
    internal Label lblInspector;
    internal Label lblSnap;
    internal DRAROVEL_SizeComboBox cmbSnap;
    /// <summary>
    /// cmbElements stores the DRAROVEL_PrintLayoutElement objects themselves as items, and its
    /// SelectedIndex is the current selection that every inspector handler reads; -1 means nothing
    /// is selected.
    /// </summary>
    internal ComboBox cmbElements;
    internal T_TemplateObjectInspector inspector;
    internal Panel pnlPalette;
    internal Panel pnlPaletteHeader;
    internal Label lblPalette;
    internal TreeView tvPalette;
    internal Panel pnlPaletteFooter;
    /// <summary>
    /// Both timers get a 1 ms interval and each handler disables its timer first, so both act as
    /// one-shot deferrals to the message loop.
    /// </summary>
    internal System.Windows.Forms.Timer tmrInit;
    internal System.Windows.Forms.Timer tmrResize;
    /// <summary>
    /// After setWorkingFolder it always ends with a backslash; it is the base for relative image
    /// paths while the template has no path of its own.
    /// </summary>
    internal string workingFolder;
    internal string templateName;
    /// <summary>
    /// workTemplate is the copy the designer edits; sourceTemplate stays the caller's object and is
    /// read back by restoreViewerExtents and restoreControls to undo changes made to workTemplate
    /// while drawing.
    /// </summary>
    internal DRAROVEL_TemplatePrint workTemplate;
    internal DRAROVEL_TemplatePrint sourceTemplate;
    /// <summary>
    /// Indexed by template viewer number, which starts at 1, so slot 0 stays null; prepareViewers
    /// leaves null in slots whose template viewer is missing or empty, and the array stays null
    /// until it runs.
    /// </summary>
    internal DRAROVEL_ViewerBmp[] viewers;
    internal DRAROVEL_TemplatePrintBuilder builder;
    internal DRAROVEL_PrintManager printManager;
    /// <summary>
    /// PageSize holds width in X and height in Y, PrintArea is the printable rectangle and PPI the
    /// resolution; every conversion between screen items, element locations and printed output
    /// reads these values.
    /// </summary>
    internal T_CurrentPrinter currentPrinter;
    internal DRAROVEL_CustomPrinterSettings customPrinterSettings;
    /// <summary>
    /// Created is true from a palette click until doAddShape or doCancelShape; doCreateShape and
    /// doAddShape do nothing unless it is set, and EType names the type to create.
    /// </summary>
    internal T_NewElement newElement;
    /// <summary>
    /// The three default records are filled by readDefaults from the first legend, scale and north
    /// arrow of the template, or from fresh default elements, and doCreateShape copies them into
    /// each new element of that type.
    /// </summary>
    internal T_DefaultLegend defaultLegend;
    internal T_DefaultScale defaultScale;
    internal T_DefaultNorthArrow defaultNorthArrow;
    /// <summary>
    /// Execute sets it to Cancel before showing the dialog and both save paths set it to OK, so a
    /// dialog closed with Cancel after a successful save still reports OK to the caller.
    /// </summary>
    internal DialogResult saveResult;
    /// <summary>
    /// False until prepareViewers has finished; until then doDrawMap hands back no bitmap, so map
    /// items paint without map content.
    /// </summary>
    internal bool viewersReady;

    /// <summary>
    /// Reads the shared snap setting Settings.DTSI, not a field of the form, so the getter reflects
    /// whatever last wrote that setting.
    /// </summary>
    protected internal string fget_Snap()
    {
      return __Global.Settings.DTSI.AsText();
    }

    /// <summary>
    /// Stores the text in DTSI first and then shows DTSI's value as text through SnapToText; the
    /// combo handler is detached meanwhile so that showing the value does not run doSnapChange and
    /// write DTSI a second time, and the finally block reattaches it even if the Value setter
    /// throws.
    /// </summary>
    protected internal void fset_Snap(string _value)
    {
      __Global.Settings.DTSI.SetValues(_value);
      cmbSnap.SelectedIndexChanged -= new EventHandler(doSnapChange);
      try {
        cmbSnap.Value = DRAROVEL_PrintUtils.SnapToText(__Global.Settings.DTSI);
      } finally {
        cmbSnap.SelectedIndexChanged += new EventHandler(doSnapChange);
      }
    }

    /// <summary>
    /// Normalizes the folder to end with a backslash. A non-empty folder is kept only when
    /// ExtractFilePath of it plus a backslash gives back the same string; an empty or non-matching
    /// folder falls back to the current directory plus a backslash. Example: "D:\Maps" becomes
    /// "D:\Maps\" before that test.
    /// </summary>
    internal void setWorkingFolder(string _folder)
    {
      string folder = _folder;
      if (!LorlaRel.RTL.__Global.IsStringEmpty(folder)) {
        if (folder[folder.Length - 1] != '\\')
          folder += "\\";
        if (LorlaRel.RTL.__Global.ExtractFilePath(folder) + "\\" == folder)
          workingFolder = folder;
        else
          workingFolder = LorlaRel.RTL.__Global.GetCurrentDir() + "\\";
      }
      else
        workingFolder = LorlaRel.RTL.__Global.GetCurrentDir() + "\\";
    }

    /// <summary>
    /// The caption is the localized designer title, " - " and the name, so each call after a load
    /// or Save As keeps the title in step with templateName.
    /// </summary>
    internal void setTemplateName(string _name)
    {
      templateName = _name;
      Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER) + " - " + templateName;
    }

    /// <summary>
    /// Decides which entry the printer combo should select and returns it: "A4" by default, the
    /// custom name when it is one of the first 20 page-size entries or an installed printer, or
    /// "Custom" when the custom settings carry a positive page size. It also stores
    /// customPrinterSettings for setPrinter and sets chkLandscape. The finally block fills the
    /// combo with the result, so the combo is filled even when the method returns early.
    /// </summary>
    internal string resolveCustomPage(string _customPage)
    {
      string page = "A4";
      try {
        if (LorlaRel.RTL.__Global.IsStringEmpty(_customPage))
          return page;
        // A null result leaves "A4" and the orientation untouched.
        customPrinterSettings = DRAROVEL_PrintUtils.ResolveCustomPrinterSettings(_customPage);
        if (customPrinterSettings == null)
          return page;
        if (!LorlaRel.RTL.__Global.IsStringEmpty(customPrinterSettings.Name)) {
          bool found = false;
          // Entries 0 to 19 of DRAROVEL_PageSizeTable are the named page sizes. fillPrinters adds the
          // same 20 entries to the combo.
          for (int i = 0; i <= 19; i++) {
            if (DRAROVEL_PageSizeTable.Table[i].Name == customPrinterSettings.Name) {
              page = customPrinterSettings.Name;
              found = true;
              break;
            }
          }
          // Installed printers are scanned only when no page-size entry matched; a name found in
          // neither place leaves page at "A4".
          if (!found) {
            PrintDocument doc = new PrintDocument();
            try {
              int count = PrinterSettings.InstalledPrinters.Count;
              for (int i = 0; i < count; i++) {
                if (PrinterSettings.InstalledPrinters[i] == customPrinterSettings.Name) {
                  page = customPrinterSettings.Name;
                  break;
                }
              }
            } finally {
              doc.Dispose();
            }
          }
        }
        // Landscape is applied before Portrait, so when both flags are set the checkbox ends
        // unchecked.
        if (customPrinterSettings.Landscape)
          chkLandscape.Checked = true;
        if (customPrinterSettings.Portrait)
          chkLandscape.Checked = false;
        // A positive custom size overrides both flags and any matched name: orientation follows
        // the size and the page becomes "Custom". Example: 3000 x 2000 checks Landscape; 2000 x
        // 3000 clears it.
        if (customPrinterSettings.PageSize.X > 0 && customPrinterSettings.PageSize.Y > 0) {
          if (customPrinterSettings.PageSize.X > customPrinterSettings.PageSize.Y)
            chkLandscape.Checked = true;
          else
            chkLandscape.Checked = false;
          page = "Custom";
        }
      } finally {
        fillPrinters(page);
      }
      return page;
    }

    /// <summary>
    /// Fills currentPrinter from one of three sources tried in order: the custom settings for
    /// "Custom", the page-size table for a known page name, otherwise a real printer through
    /// PrintDocument. Every branch ends by pushing the result into ctlTemplate. With
    /// _updateOrientation true the printer's own orientation wins and updates the checkbox; with
    /// false the checkbox wins and the printer's page is rotated to match.
    /// </summary>
    internal void setPrinter(string _name, bool _updateOrientation)
    {
      bool done = false;
      // "Custom" copies from customPrinterSettings, which resolveCustomPage sets; the checkbox is
      // not consulted on this branch.
      if (_name == "Custom") {
        currentPrinter.Name = _name;
        currentPrinter.PageSize = customPrinterSettings.PageSize;
        currentPrinter.PrintArea = customPrinterSettings.PrintArea;
        currentPrinter.PPI = customPrinterSettings.PPI;
        done = true;
      }
      if (!done) {
        int idx = DRAROVEL_PageSizeTable.IndexOf(_name);
        if (idx >= 0) {
          // The table entry is read for the orientation currently checked, and GetPage writes
          // name, size, area and PPI straight into currentPrinter through ref.
          DRAROVEL_PageSizeTable.GetPage(idx, chkLandscape.Checked, ref currentPrinter.Name, ref currentPrinter.PageSize, ref currentPrinter.PrintArea, ref currentPrinter.PPI);
          done = true;
        }
      }
      if (!done) {
        PrintDocument doc = new PrintDocument();
        try {
          // When the name is not the default printer's, the installed printer whose name equals
          // the combo's selected text is assigned to the document before its page is read.
          if (_name != doc.PrinterSettings.PrinterName) {
            int count = PrinterSettings.InstalledPrinters.Count;
            for (int i = 0; i < count; i++) {
              if (PrinterSettings.InstalledPrinters[i] == cmbPrinters.Items[cmbPrinters.SelectedIndex].ToString()) {
                doc.PrinterSettings.PrinterName = PrinterSettings.InstalledPrinters[i];
                break;
              }
            }
          }
          DRAROVEL_Printer printer = new DRAROVEL_Printer(doc);
          try {
            currentPrinter.Name = doc.PrinterSettings.PrinterName;
            // From the print dialog the printer's reported orientation is taken as is and the
            // checkbox follows it, so a wider-than-tall page checks Landscape.
            if (_updateOrientation) {
              currentPrinter.PageSize = LorlaRel.RTL.__Global.Point(printer.PageSize.Width, printer.PageSize.Height);
              currentPrinter.PrintArea = printer.PrintArea;
              if (printer.PageSize.Width > printer.PageSize.Height)
                chkLandscape.Checked = true;
              else
                chkLandscape.Checked = false;
            }
            else if ((chkLandscape.Checked && printer.PageSize.Width < printer.PageSize.Height) ||
                     (!chkLandscape.Checked && printer.PageSize.Width > printer.PageSize.Height)) {
              // The printer's orientation disagrees with the checkbox, so width and height swap.
              // Example: a printer reporting 2480 x 3508 with Landscape checked gives PageSize
              // 3508 x 2480.
              currentPrinter.PageSize = LorlaRel.RTL.__Global.Point(printer.PageSize.Height, printer.PageSize.Width);
              // The print area is transposed the same way: its top becomes the new left and its
              // left the new top, likewise bottom and right, matching the swapped page.
              currentPrinter.PrintArea = LorlaRel.RTL.__Global.Rect(printer.PrintArea.Top, printer.PrintArea.Left, printer.PrintArea.Bottom, printer.PrintArea.Right);
            }
            else {
              currentPrinter.PageSize = LorlaRel.RTL.__Global.Point(printer.PageSize.Width, printer.PageSize.Height);
              currentPrinter.PrintArea = printer.PrintArea;
            }
            // Only the horizontal resolution is kept; PPI is a single value used for both axes
            // throughout the form.
            currentPrinter.PPI = printer.PpiX;
          } finally {
            object obj = printer;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
          }
        } finally {
          doc.Dispose();
        }
      }
      // Reached from every branch, so ctlTemplate gets the final geometry even when no table entry
      // or printer matched.
      ctlTemplate.SetPrinter(currentPrinter.PageSize, currentPrinter.PrintArea, currentPrinter.PPI);
    }

    /// <summary>
    /// Must run after setPrinter, because loadTemplate lays out elements with currentPrinter. The
    /// steps depend on each other: readDefaults and the builder need workTemplate, and loadTemplate
    /// needs the builder. The timer enabled at the end defers viewer building until the message
    /// loop runs under ShowDialog.
    /// </summary>
    internal void initTemplate(DRAROVEL_TemplatePrint _template, string _workingFolder)
    {
      __Global.Settings.MTSx = this;
      sourceTemplate = _template;
      workTemplate = sourceTemplate.MakeCopy();
      readDefaults();
      builder = new DRAROVEL_TemplatePrintBuilder(workTemplate);
      setWorkingFolder(_workingFolder);
      printManager = new DRAROVEL_PrintManager();
      printManager.Template = workTemplate;
      newElement.Created = false;
      // The shared flags are reset because Settings outlives any one form; PrinterSimulation false
      // matches chkWireframe starting unchecked.
      __Global.Settings.PrinterSimulation = false;
      __Global.Settings.QTSf = false;
      loadTemplate();
      // Sets the checkbox from the page shape; assigning Checked does not raise Click, so
      // doLandscapeClick does not run here.
      if (currentPrinter.PageSize.X > currentPrinter.PageSize.Y)
        chkLandscape.Checked = true;
      else
        chkLandscape.Checked = false;
      tmrInit.Enabled = true;
    }

    /// <summary>
    /// Called from Execute's finally block. Template collections are numbered from 1, so each loop
    /// runs from 1 to its count inclusive; the viewers, printManager and builder are then released
    /// and their fields take back whatever FreeObject leaves in the variable.
    /// </summary>
    internal void freeResources()
    {
      object obj;
      int count = workTemplate.GIS_LegendCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate.get_GIS_Legend(i) is DRAROVEL_ControlLegend) {
          obj = workTemplate.get_GIS_Legend(i) as DRAROVEL_ControlLegend;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      count = workTemplate.GIS_ScaleCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate.get_GIS_Scale(i) != null) {
          obj = workTemplate.get_GIS_Scale(i) as DRAROVEL_ControlScale;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      count = workTemplate.GIS_NorthArrowCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate.get_GIS_NorthArrow(i) != null) {
          obj = workTemplate.get_GIS_NorthArrow(i) as DRAROVEL_ControlNorthArrow;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      // viewers is still null when tmrInit never fired, for example when the dialog closed at
      // once.
      count = viewers != null ? viewers.Length : 0;
      for (int i = 0; i < count; i++) {
        obj = viewers[i];
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        viewers[i] = (DRAROVEL_ViewerBmp)obj;
      }
      obj = printManager;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      printManager = (DRAROVEL_PrintManager)obj;
      obj = builder;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      builder = (DRAROVEL_TemplatePrintBuilder)obj;
    }

    /// <summary>
    /// Fills the defaults for new legends, scales and north arrows. When the template has a control
    /// in slot 1, its settings are read from whichever of the WinForms or WPF control types it is;
    /// font sizes are rounded to whole numbers and colors converted with GISColor. Without such a
    /// control a default layout element is created, read and freed at once.
    /// </summary>
    internal void readDefaults()
    {
      object obj;
      // A slot-1 control of neither type leaves the default record as it was.
      if (workTemplate.get_GIS_Legend(1) != null) {
        if (workTemplate.get_GIS_Legend(1) is DRAROVEL_ControlLegend) {
          DRAROVEL_ControlLegend legend = workTemplate.get_GIS_Legend(1) as DRAROVEL_ControlLegend;
          defaultLegend.CompactView = legend.CompactView;
          defaultLegend.DrawIconStyle = legend.DrawIconStyle;
          defaultLegend.ReverseOrder = legend.ReverseOrder;
          defaultLegend.Font = legend.Font.Name;
          defaultLegend.FontSize = (int)LorlaRel.RTL.__Global.RoundS(legend.Font.Size);
          defaultLegend.FontColor = LorlaRel.RTL.__Global.GISColor(legend.ForeColor);
        }
        if (workTemplate.get_GIS_Legend(1) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend) {
          LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend legend = workTemplate.get_GIS_Legend(1) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend;
          defaultLegend.CompactView = legend.CompactView;
          defaultLegend.DrawIconStyle = legend.DrawIconStyle;
          defaultLegend.ReverseOrder = legend.ReverseOrder;
          defaultLegend.Font = legend.FontFamily.Source;
          defaultLegend.FontSize = (int)LorlaRel.RTL.__Global.RoundS(legend.FontSize);
          defaultLegend.FontColor = LorlaRel.RTL.__Global.GISColor(legend.Foreground.Color);
        }
      }
      else {
        DRAROVEL_PrintLayoutLegend legend = DRAROVEL_PrintLayoutLegend.MetaClass.Instance.CreateDefault() as DRAROVEL_PrintLayoutLegend;
        try {
          defaultLegend.CompactView = legend.CompactView;
          defaultLegend.DrawIconStyle = legend.DrawIconStyle;
          defaultLegend.ReverseOrder = legend.ReverseOrder;
          defaultLegend.Font = legend.Font;
          defaultLegend.FontSize = legend.FontSize;
          defaultLegend.FontColor = legend.FontColor;
        } finally {
          obj = legend;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      if (workTemplate.get_GIS_Scale(1) != null) {
        if (workTemplate.get_GIS_Scale(1) is DRAROVEL_ControlScale) {
          DRAROVEL_ControlScale scale = workTemplate.get_GIS_Scale(1) as DRAROVEL_ControlScale;
          defaultScale.Dividers = scale.Dividers;
          defaultScale.DividerColor1 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor1);
          defaultScale.DividerColor2 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor2);
          defaultScale.Font = scale.Font.Name;
          defaultScale.FontSize = (int)LorlaRel.RTL.__Global.RoundS(scale.Font.Size);
          defaultScale.FontColor = LorlaRel.RTL.__Global.GISColor(scale.ForeColor);
        }
        if (workTemplate.get_GIS_Scale(1) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale) {
          LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale scale = workTemplate.get_GIS_Scale(1) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale;
          defaultScale.Dividers = scale.Dividers;
          defaultScale.DividerColor1 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor1.Color);
          defaultScale.DividerColor2 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor2.Color);
          defaultScale.Font = scale.FontFamily.Source;
          defaultScale.FontSize = (int)LorlaRel.RTL.__Global.RoundS(scale.FontSize);
          defaultScale.FontColor = LorlaRel.RTL.__Global.GISColor(scale.Foreground.Color);
        }
      }
      else {
        DRAROVEL_PrintLayoutScale scale = DRAROVEL_PrintLayoutScale.MetaClass.Instance.CreateDefault() as DRAROVEL_PrintLayoutScale;
        try {
          defaultScale.Dividers = scale.Dividers;
          defaultScale.DividerColor1 = scale.DividerColor1;
          defaultScale.DividerColor2 = scale.DividerColor2;
          defaultScale.Font = scale.Font;
          defaultScale.FontSize = scale.FontSize;
          defaultScale.FontColor = scale.FontColor;
        } finally {
          obj = scale;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      if (workTemplate.get_GIS_NorthArrow(1) != null) {
        if (workTemplate.get_GIS_NorthArrow(1) is DRAROVEL_ControlNorthArrow) {
          DRAROVEL_ControlNorthArrow arrow = workTemplate.get_GIS_NorthArrow(1) as DRAROVEL_ControlNorthArrow;
          defaultNorthArrow.Style = arrow.Style;
          defaultNorthArrow.Color1 = LorlaRel.RTL.__Global.GISColor(arrow.Color1);
          defaultNorthArrow.Color2 = LorlaRel.RTL.__Global.GISColor(arrow.Color2);
          defaultNorthArrow.Path = arrow.Path;
        }
        if (workTemplate.get_GIS_NorthArrow(1) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow) {
          LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow arrow = workTemplate.get_GIS_NorthArrow(1) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow;
          defaultNorthArrow.Style = arrow.SymbolStyle;
          defaultNorthArrow.Color1 = LorlaRel.RTL.__Global.GISColor(arrow.Color1.Color);
          defaultNorthArrow.Color2 = LorlaRel.RTL.__Global.GISColor(arrow.Color2.Color);
          defaultNorthArrow.Path = arrow.Path;
        }
      }
      else {
        DRAROVEL_PrintLayoutNorthArrow arrow = DRAROVEL_PrintLayoutNorthArrow.MetaClass.Instance.CreateDefault() as DRAROVEL_PrintLayoutNorthArrow;
        try {
          defaultNorthArrow.Style = arrow.Style;
          defaultNorthArrow.Color1 = arrow.Color1;
          defaultNorthArrow.Color2 = arrow.Color2;
          defaultNorthArrow.Path = arrow.Path;
        } finally {
          obj = arrow;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
    }

    /// <summary>
    /// Rebuilds the whole designer view from workTemplate: clears builder, items, tree, combo and
    /// inspector, lets the builder process the template at the current page geometry, then for each
    /// element appends a list entry and a ctlTemplate item in the same order, so index i matches
    /// across all four. Each item gets the draw, click and bounds handlers and its element as
    /// UserData. The last element is selected and the model page shown.
    /// </summary>
    internal void loadTemplate()
    {
      T_ResizeElement resize = null;
      if (!LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
        setTemplateName(LorlaRel.RENNORIX.__Global.GetFileName(workTemplate.TemplatePath));
      else
        setTemplateName("untitled.ttktemplate");
      builder.ClearElements();
      ctlTemplate.ClearElements();
      tvStructure.Nodes.Clear();
      cmbElements.Items.Clear();
      // With the combo empty its SelectedIndex is -1, so this clears the tree selection and the
      // inspector and tells ctlTemplate that no item is focused.
      doElementChange(this, new EventArgs());
      inspector.Clear();
      // Processing happens only after all lists are empty, so the indexes assigned below start
      // again at 0.
      builder.ProcessTemplate(currentPrinter.PPI, currentPrinter.PrintArea, currentPrinter.PageSize.X, currentPrinter.PageSize.Y);
      int count = builder.ElementsCount;
      for (int i = 0; i < count; i++) {
        DRAROVEL_PrintLayoutElement element = builder[i];
        addElementToLists(element);
        resize = ctlTemplate.AddElement();
        ctlTemplate.ApplyBounds(resize, element.Location.Rectangle);
        resize.RealBoundsChangeEvent += new T_BoundsChangeEvent(doBoundsChange);
        resize.RealBoundsChangeExEvent += new T_BoundsChangeExEvent(doBoundsChangeEx);
        resize.ClickEvent += new EventHandler(doElementClick);
        resize.DrawMapEvent += new T_DrawMapEvent(doDrawMap);
        resize.DrawControlEvent += new T_DrawControlEvent(doDrawControl);
        resize.DrawGraphicEvent += new T_DrawGraphicEvent(doDrawGraphic);
        resize.UserData = element;
        resize.Template = workTemplate;
        // Takes the combo's display text for the element just added at index i.
        resize.Text = cmbElements.Items[i].ToString();
        // Pulls legend, scale and north arrow settings from the template's controls into the
        // element once its item exists.
        applyControlSettings(element);
      }
      // resize still holds the last item created, so the last element becomes the selection; with
      // no elements nothing is selected.
      if (builder.ElementsCount > 0)
        selectElement(ctlTemplate.IndexOf(resize));
      if (pageControl.SelectedTab == tabPreview)
        pageControl.SelectedTab = tabModel;
    }

    /// <summary>
    /// Only legends, scales and north arrows take settings from template controls; maps, boxes,
    /// texts and graphics keep what the builder gave them. The context struct carries the element
    /// and the form into the static readers.
    /// </summary>
    internal void applyControlSettings(DRAROVEL_PrintLayoutElement _element)
    {
      ElementContext ctx = new ElementContext();
      ctx._element = _element;
      ctx.form = this;
      switch (ctx._element.ElementType) {
        case DRAROVEL_PrintLayoutElementType.Legend:
          readLegendSettings(ref ctx);
          break;
        case DRAROVEL_PrintLayoutElementType.Scale:
          readScaleSettings(ref ctx);
          break;
        case DRAROVEL_PrintLayoutElementType.NorthArrow:
          readNorthArrowSettings(ref ctx);
          break;
      }
    }

    /// <summary>
    /// Runs once, shortly after the dialog appears. Painting is disabled and a busy cursor shown
    /// while prepareViewers exports every map, and both are restored in finally even when building
    /// throws. Afterwards only Map items whose Index points at a built viewer are repainted.
    /// </summary>
    internal void doInitTimer(object _sender, EventArgs _e)
    {
      tmrInit.Enabled = false;
      try {
        __Global.Settings.PaintDisabled = true;
        Cursor = Cursors.AppStarting;
        prepareViewers();
        int count = builder.ElementsCount;
        for (int i = 0; i < count; i++) {
          DRAROVEL_PrintLayoutElement element = builder[i];
          if (element.ElementType == DRAROVEL_PrintLayoutElementType.Map) {
            // Index must lie strictly inside 1 to viewers.Length-1; index 0 and out-of-range
            // values are skipped.
            bool valid = viewers != null && element.Index > 0 && element.Index < viewers.Length;
            if (valid && viewers[element.Index] != null)
              ctlTemplate[i].Invalidate();
          }
        }
      } finally {
        __Global.Settings.PaintDisabled = false;
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Finishes a deferred page change started by pageChanged: QTSf is cleared before bounds are
    /// recomputed and all items repainted.
    /// </summary>
    internal void doResizeTimer(object _sender, EventArgs _e)
    {
      tmrResize.Enabled = false;
      __Global.Settings.QTSf = false;
      updateBounds();
      ctlTemplate.InvalidateElements();
    }

    /// <summary>
    /// Only arms creation; the item itself arrives through ctlTemplate's CreateShapeEvent, which
    /// doCreateShape handles while Created is true.
    /// </summary>
    internal void startNewElement(DRAROVEL_PrintLayoutElementType _type)
    {
      newElement.Created = true;
      newElement.EType = _type;
      ctlTemplate.CreatingElement = true;
    }

    /// <summary>
    /// ctlTemplate is resized only while visible, but element bounds are always recomputed.
    /// </summary>
    internal void updateLayout()
    {
      if (ctlTemplate.Visible)
        ctlTemplate.doResize(new EventArgs());
      updateBounds();
    }

    /// <summary>
    /// Walks cmbElements and ctlTemplate by the same index. Each element's rectangle is recomputed
    /// from its stored location against the current print area, page size and PPI, then applied to
    /// the item at that index; this relies on both lists being in the same order.
    /// </summary>
    internal void updateBounds()
    {
      int count = cmbElements.Items.Count;
      for (int i = 0; i < count; i++) {
        DRAROVEL_PrintLayoutElement element = (DRAROVEL_PrintLayoutElement)cmbElements.Items[i];
        element.Location.UpdateRectangle(currentPrinter.PrintArea, currentPrinter.PageSize.X, currentPrinter.PageSize.Y, currentPrinter.PPI);
        ctlTemplate.ApplyBounds(ctlTemplate[i], element.Location.Rectangle);
      }
    }

    internal void pageChanged()
    {
      // In preview, layout and preview are refreshed at once. In wireframe mode (PrinterSimulation) the bounds
      // are updated directly. Otherwise the bounds update is deferred to tmrResize while QTSf is
      // set.
      if (pageControl.SelectedTab == tabPreview) {
        updateLayout();
        showPreview();
      }
      else if (__Global.Settings.PrinterSimulation) {
        updateLayout();
      }
      else {
        __Global.Settings.QTSf = true;
        if (ctlTemplate.Visible)
          ctlTemplate.doResize(new EventArgs());
        tmrResize.Enabled = true;
      }
    }

    /// <summary>
    /// Converts a screen item to printer pixels relative to the print area: each edge is multiplied
    /// by PPI, divided by SizeRatio and by 96, floored, then the print-area offset is subtracted.
    /// Example: Left 200, PPI 300, SizeRatio 0.5 and PrintArea.Left 50 give 200*300/0.5/96 = 1250,
    /// minus 50 = 1200. Right and bottom use Left+Width and Top+Height.
    /// </summary>
    internal Rectangle elementToPrintRect(T_ResizeElement _element)
    {
      return LorlaRel.RTL.__Global.Rect(
        LorlaRel.RTL.__Global.FloorS(_element.Left * currentPrinter.PPI / ctlTemplate.SizeRatio / 96d) - currentPrinter.PrintArea.Left,
        LorlaRel.RTL.__Global.FloorS(_element.Top * currentPrinter.PPI / ctlTemplate.SizeRatio / 96d) - currentPrinter.PrintArea.Top,
        LorlaRel.RTL.__Global.FloorS((_element.Left + _element.Width) * currentPrinter.PPI / ctlTemplate.SizeRatio / 96d) - currentPrinter.PrintArea.Left,
        LorlaRel.RTL.__Global.FloorS((_element.Top + _element.Height) * currentPrinter.PPI / ctlTemplate.SizeRatio / 96d) - currentPrinter.PrintArea.Top);
    }

    /// <summary>
    /// Returns the name with the smallest suffix from 1 upward that no combo item already shows.
    /// Example: with "Legend1" and "Legend2" listed, "Legend" yields "Legend3"; a name with no
    /// match still gets "1". Each candidate rescans all items.
    /// </summary>
    internal string uniqueName(string _name)
    {
      int number = 1;
      while (true) {
        bool exists = false;
        int count = cmbElements.Items.Count;
        for (int i = 0; i < count; i++) {
          if (cmbElements.Items[i].ToString() == _name + number.ToString()) {
            exists = true;
            break;
          }
        }
        if (exists)
          number++;
        else
          break;
      }
      return _name + number.ToString();
    }

    /// <summary>
    /// Handles CreateShapeEvent with the new ctlTemplate item as sender. It asks the builder for a
    /// new element of the armed type, gives it a unique name, wires the same handlers loadTemplate
    /// uses and binds the element to the item. Tree and combo are not touched here; doAddShape
    /// appends the element once the shape is finished.
    /// </summary>
    internal void doCreateShape(object _sender, EventArgs _e)
    {
      if (!newElement.Created)
        return;
      DRAROVEL_PrintLayoutElement element = builder.NewElement(newElement.EType);
      element.Name = uniqueName(element.Name);
      T_ResizeElement resize = _sender as T_ResizeElement;
      resize.RealBoundsChangeEvent += new T_BoundsChangeEvent(doBoundsChange);
      resize.RealBoundsChangeExEvent += new T_BoundsChangeExEvent(doBoundsChangeEx);
      resize.ClickEvent += new EventHandler(doElementClick);
      resize.DrawMapEvent += new T_DrawMapEvent(doDrawMap);
      resize.DrawControlEvent += new T_DrawControlEvent(doDrawControl);
      resize.DrawGraphicEvent += new T_DrawGraphicEvent(doDrawGraphic);
      resize.UserData = element;
      resize.Template = workTemplate;
      // Legends, scales and north arrows start from the defaults gathered by readDefaults; other
      // types keep the values NewElement gave them.
      switch (resize.UserData.ElementType) {
        case DRAROVEL_PrintLayoutElementType.Legend: {
          DRAROVEL_PrintLayoutLegend legend = resize.UserData as DRAROVEL_PrintLayoutLegend;
          legend.CompactView = defaultLegend.CompactView;
          legend.DrawIconStyle = defaultLegend.DrawIconStyle;
          legend.ReverseOrder = defaultLegend.ReverseOrder;
          legend.Font = defaultLegend.Font;
          legend.FontSize = defaultLegend.FontSize;
          legend.FontColor = defaultLegend.FontColor;
          break;
        }
        case DRAROVEL_PrintLayoutElementType.Scale: {
          DRAROVEL_PrintLayoutScale scale = resize.UserData as DRAROVEL_PrintLayoutScale;
          scale.Dividers = defaultScale.Dividers;
          scale.DividerColor1 = defaultScale.DividerColor1;
          scale.DividerColor2 = defaultScale.DividerColor2;
          scale.Font = defaultScale.Font;
          scale.FontSize = defaultScale.FontSize;
          scale.FontColor = defaultScale.FontColor;
          break;
        }
        case DRAROVEL_PrintLayoutElementType.NorthArrow: {
          DRAROVEL_PrintLayoutNorthArrow arrow = resize.UserData as DRAROVEL_PrintLayoutNorthArrow;
          arrow.Style = defaultNorthArrow.Style;
          arrow.Color1 = defaultNorthArrow.Color1;
          arrow.Color2 = defaultNorthArrow.Color2;
          arrow.Path = defaultNorthArrow.Path;
          break;
        }
      }
    }

    /// <summary>
    /// Completes a drawn shape. The item's screen rectangle becomes a print rectangle, and
    /// UpdateRectangle is told that all four edges changed and gets the current snap, so every edge
    /// is snapped. Creation mode ends, the element is appended to tree and combo and selected by
    /// its item's index, and the item takes the combo's text.
    /// </summary>
    internal void doAddShape(object _sender, EventArgs _e)
    {
      if (!newElement.Created)
        return;
      newElement.Created = false;
      T_ResizeElement resize = _sender as T_ResizeElement;
      DRAROVEL_PrintLayoutElement element = resize.UserData;
      element.Location.UpdateRectangle(elementToPrintRect(resize), true, true, true, true, __Global.Settings.DTSI, currentPrinter.PrintArea, currentPrinter.PageSize.X, currentPrinter.PageSize.Y, currentPrinter.PPI);
      ctlTemplate.CreatingElement = false;
      addElementToLists(resize.UserData);
      selectElement(ctlTemplate.IndexOf(resize));
      resize.Text = cmbElements.Items[cmbElements.SelectedIndex].ToString();
      // With a zero snap value the rectangle is not written back to the item; otherwise the item
      // moves to the snapped bounds.
      if (__Global.Settings.DTSI.Value != 0d)
        ctlTemplate.ApplyBounds(resize, element.Location.Rectangle);
    }

    /// <summary>
    /// Disarms creation and focuses pageControl, which OnKeyDown requires before arrow keys move
    /// items.
    /// </summary>
    internal void doCancelShape(object _sender, EventArgs _e)
    {
      newElement.Created = false;
      ctlTemplate.CreatingElement = false;
      pageControl.Focus();
    }

    /// <summary>
    /// Selecting through ctlTemplate's index keeps combo, tree and inspector in step; focusing
    /// pageControl lets arrow keys move the clicked item.
    /// </summary>
    internal void doElementClick(object _sender, EventArgs _e)
    {
      T_ResizeElement resize = _sender as T_ResizeElement;
      selectElement(ctlTemplate.IndexOf(resize));
      pageControl.Focus();
    }

    /// <summary>
    /// Supplies the map bitmap for a Map item. It returns no bitmap while viewers are not ready, or
    /// when the element's Index has no template viewer or no built viewer. Otherwise viewer extents
    /// are reset from the source template, the off-screen viewer is resized if the requested size
    /// differs, and extent, scale and PPI are set inside Lock and Unlock in the same order as
    /// prepareViewers.
    /// </summary>
    internal void doDrawMap(object _sender, T_DrawMapEventArgs _e)
    {
      int idx = _e.Element.Index;
      if (workTemplate[idx] == null || !viewersReady || viewers == null || idx >= viewers.Length || viewers[idx] == null) {
        _e.Bitmap = null;
        return;
      }
      restoreViewerExtents();
      if (_e.Width != viewers[idx].Width || _e.Height != viewers[idx].Height)
        viewers[idx].SetSize(_e.Width, _e.Height);
      viewers[idx].Lock();
      viewers[idx].CustomPPI = 0;
      viewers[idx].VisibleExtent = workTemplate.get_GIS_ViewerExtent(idx);
      // A template scale of 0 leaves the scale that follows from the extent.
      if (workTemplate.get_GIS_ViewerScale(idx) != 0d)
        viewers[idx].ScaleAsFloat = workTemplate.get_GIS_ViewerScale(idx);
      viewers[idx].CustomPPI = currentPrinter.PPI;
      viewers[idx].RestrictedDrag = false;
      viewers[idx].Unlock();
      _e.Bitmap = viewers[idx].Bitmap as Bitmap;
    }

    /// <summary>
    /// Renders legend, scale and north arrow items into the bitmap in the event. The element's
    /// settings are written onto the template control with the same Index, WinForms or WPF, and the
    /// control prints itself; those writes stay on workTemplate's controls until restoreControls
    /// copies the source values back before a preview.
    /// </summary>
    internal void doDrawControl(object _sender, T_DrawControlEventArgs _e)
    {
      int idx = _e.Element.Index;
      string path;
      switch (_e.Element.ElementType) {
        case DRAROVEL_PrintLayoutElementType.Legend: {
          DRAROVEL_PrintLayoutLegend element = _e.Element as DRAROVEL_PrintLayoutLegend;
          if (workTemplate.get_GIS_Legend(idx) is DRAROVEL_ControlLegend) {
            // Before printing, the control's viewer gets a temporary scale of map scale times
            // printer PPI divided by ppiFix(96). Example: 0.001 * 300 / 96 = 0.003125. The finally
            // block sets it back to 0 even if printing throws; the scale branches use the same
            // rule.
            DRAROVEL_ControlLegend legend = workTemplate.get_GIS_Legend(idx) as DRAROVEL_ControlLegend;
            if (viewers != null && viewers[idx] != null)
              legend.GIS_Viewer.TemporaryScaleInternal = viewers[idx].ScaleAsFloat * currentPrinter.PPI / ppiFix(96);
            try {
              legend.CompactView = element.CompactView;
              legend.DrawIconStyle = element.DrawIconStyle;
              legend.ReverseOrder = element.ReverseOrder;
              legend.Font = new System.Drawing.Font(element.Font, (float)element.FontSize);
              legend.ForeColor = LorlaRel.RTL.__Global.WinFormsColor(element.FontColor);
              legend.PrintBmp(_e.Bitmap);
            } finally {
              legend.GIS_Viewer.TemporaryScaleInternal = 0d;
            }
          }
          if (workTemplate.get_GIS_Legend(idx) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend) {
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend legend = workTemplate.get_GIS_Legend(idx) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend;
            if (viewers != null && viewers[idx] != null)
              legend.GIS_Viewer.TemporaryScaleInternal = viewers[idx].ScaleAsFloat * currentPrinter.PPI / ppiFix(96);
            try {
              legend.CompactView = element.CompactView;
              legend.DrawIconStyle = element.DrawIconStyle;
              legend.ReverseOrder = element.ReverseOrder;
              legend.FontFamily = new System.Windows.Media.FontFamily(element.Font);
              legend.FontSize = element.FontSize;
              legend.Foreground = new System.Windows.Media.SolidColorBrush(LorlaRel.RTL.__Global.WPFColor(element.FontColor));
              legend.PrintBmp(_e.Bitmap);
            } finally {
              legend.GIS_Viewer.TemporaryScaleInternal = 0d;
            }
          }
          break;
        }
        case DRAROVEL_PrintLayoutElementType.Scale: {
          DRAROVEL_PrintLayoutScale element = _e.Element as DRAROVEL_PrintLayoutScale;
          if (workTemplate.get_GIS_Scale(idx) is DRAROVEL_ControlScale) {
            DRAROVEL_ControlScale scale = workTemplate.get_GIS_Scale(idx) as DRAROVEL_ControlScale;
            if (viewers != null && viewers[idx] != null)
              scale.GIS_Viewer.TemporaryScaleInternal = viewers[idx].ScaleAsFloat * currentPrinter.PPI / ppiFix(96);
            try {
              scale.Dividers = element.Dividers;
              scale.DividerColor1 = LorlaRel.RTL.__Global.WinFormsColor(element.DividerColor1);
              scale.DividerColor2 = LorlaRel.RTL.__Global.WinFormsColor(element.DividerColor2);
              scale.Font = new System.Drawing.Font(element.Font, (float)element.FontSize);
              scale.ForeColor = LorlaRel.RTL.__Global.WinFormsColor(element.FontColor);
              scale.PrintBmp(_e.Bitmap);
            } finally {
              scale.GIS_Viewer.TemporaryScaleInternal = 0d;
            }
          }
          if (workTemplate.get_GIS_Scale(idx) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale) {
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale scale = workTemplate.get_GIS_Scale(idx) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale;
            if (viewers != null && viewers[idx] != null)
              scale.GIS_Viewer.TemporaryScaleInternal = viewers[idx].ScaleAsFloat * currentPrinter.PPI / ppiFix(96);
            try {
              scale.Dividers = element.Dividers;
              scale.DividerColor1 = new System.Windows.Media.SolidColorBrush(LorlaRel.RTL.__Global.WPFColor(element.DividerColor1));
              scale.DividerColor2 = new System.Windows.Media.SolidColorBrush(LorlaRel.RTL.__Global.WPFColor(element.DividerColor2));
              scale.FontFamily = new System.Windows.Media.FontFamily(element.Font);
              scale.FontSize = element.FontSize;
              scale.Foreground = new System.Windows.Media.SolidColorBrush(LorlaRel.RTL.__Global.WPFColor(element.FontColor));
              scale.PrintBmp(_e.Bitmap);
            } finally {
              scale.GIS_Viewer.TemporaryScaleInternal = 0d;
            }
          }
          break;
        }
        case DRAROVEL_PrintLayoutElementType.NorthArrow: {
          DRAROVEL_PrintLayoutNorthArrow element = _e.Element as DRAROVEL_PrintLayoutNorthArrow;
          if (workTemplate.get_GIS_NorthArrow(idx) is DRAROVEL_ControlNorthArrow) {
            DRAROVEL_ControlNorthArrow arrow = workTemplate.get_GIS_NorthArrow(idx) as DRAROVEL_ControlNorthArrow;
            arrow.Style = element.Style;
            arrow.Color1 = LorlaRel.RTL.__Global.WinFormsColor(element.Color1);
            arrow.Color2 = LorlaRel.RTL.__Global.WinFormsColor(element.Color2);
            // Relative arrow paths resolve against the template's folder, or workingFolder when
            // the template has no path yet; a path to a file that does not exist is replaced by an
            // empty string before printing.
            if (LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
              path = LorlaRel.RENNORIX.__Global.GetPathAbsolute(workingFolder, element.Path);
            else
              path = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath), element.Path);
            if (LorlaRel.RTL.__Global.FileExists(path))
              arrow.Path = path;
            else
              arrow.Path = "";
            arrow.PrintBmp(_e.Bitmap);
          }
          if (workTemplate.get_GIS_NorthArrow(idx) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow) {
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow arrow = workTemplate.get_GIS_NorthArrow(idx) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow;
            arrow.SymbolStyle = element.Style;
            arrow.Color1 = new System.Windows.Media.SolidColorBrush(LorlaRel.RTL.__Global.WPFColor(element.Color1));
            arrow.Color2 = new System.Windows.Media.SolidColorBrush(LorlaRel.RTL.__Global.WPFColor(element.Color2));
            if (LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
              path = LorlaRel.RENNORIX.__Global.GetPathAbsolute(workingFolder, element.Path);
            else
              path = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath), element.Path);
            if (LorlaRel.RTL.__Global.FileExists(path))
              arrow.Path = path;
            else
              arrow.Path = "";
            arrow.PrintBmp(_e.Bitmap);
          }
          break;
        }
      }
    }

    /// <summary>
    /// Draws a Graphic item. Index -1 draws nothing. Index above 0 picks a graphic stored in the
    /// template and renders it. Index 0 draws the file named by the element's path: .ICO and .WMF
    /// or .EMF files go to the canvas directly, any other file is loaded through the symbol list.
    /// Exceptions in either branch are swallowed, so a graphic that fails leaves the item blank.
    /// </summary>
    internal void doDrawGraphic(object _sender, T_DrawGraphicEventArgs _e)
    {
      GraphicDrawContext ctx = new GraphicDrawContext();
      ctx._e = _e;
      ctx.form = this;
      ctx._e.Drawn = false;
      ctx.graphic = null;
      ctx.sym = null;
      if (ctx._e.Element.Index == -1)
        return;
      if (ctx._e.Element.Index > 0) {
        ctx.graphic = workTemplate.get_Graphic(ctx._e.Element.Index);
        // An empty template slot resets the element's Index to 0; that changes the element itself,
        // so the file branch below runs at once and later draws take it too.
        if (ctx.graphic != null) {
          try {
            drawWithRenderer(ref ctx);
          } catch (Exception) {
          }
        }
        else
          ctx._e.Element.Index = 0;
      }
      if (ctx._e.Element.Index == 0) {
        if (LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
          ctx.path = LorlaRel.RENNORIX.__Global.GetPathAbsolute(workingFolder, (ctx._e.Element as DRAROVEL_PrintLayoutGraphic).Path);
        else
          ctx.path = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath), (ctx._e.Element as DRAROVEL_PrintLayoutGraphic).Path);
        try {
          // The extension is compared in upper case, so ".ico" and ".Ico" both match.
          string ext = LorlaRel.RTL.__Global.UpperCase(LorlaRel.RENNORIX.__Global.GetFileExt(ctx.path));
          if (ext == ".ICO")
            drawIcon(ref ctx);
          else if (ext == ".WMF" || ext == ".EMF")
            drawMetafile(ref ctx);
          else {
            ctx.sym = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(ctx.path);
            if (ctx.sym != null)
              drawWithRenderer(ref ctx);
          }
        } catch (Exception) {
        }
      }
    }

    /// <summary>
    /// Runs after the user moves or resizes an item. The flags in the event tell UpdateRectangle
    /// which edges changed, the snap is applied and the inspector shows the new values. With a
    /// nonzero snap the snapped rectangle is pushed back to the item.
    /// </summary>
    internal void doBoundsChange(object _sender, T_BoundsChangeEventArgs _e)
    {
      T_ResizeElement resize = _sender as T_ResizeElement;
      DRAROVEL_PrintLayoutElement element = resize.UserData;
      element.Location.UpdateRectangle(elementToPrintRect(resize), _e.Left, _e.Top, _e.Right, _e.Bottom, __Global.Settings.DTSI, currentPrinter.PrintArea, currentPrinter.PageSize.X, currentPrinter.PageSize.Y, currentPrinter.PPI);
      inspector.ShowElement(element);
      if (__Global.Settings.DTSI.Value != 0d)
        ctlTemplate.ApplyBounds(resize, element.Location.Rectangle);
    }

    /// <summary>
    /// Here the event carries the edge values directly; the resulting rectangle is always applied
    /// back to the item, with or without snap.
    /// </summary>
    internal void doBoundsChangeEx(object _sender, T_BoundsChangeExEventArgs _e)
    {
      T_ResizeElement resize = _sender as T_ResizeElement;
      DRAROVEL_PrintLayoutElement element = resize.UserData;
      element.Location.UpdateRectangle(_e.Left, _e.Top, _e.Right, _e.Bottom, __Global.Settings.DTSI, currentPrinter.PrintArea, currentPrinter.PageSize.X, currentPrinter.PageSize.Y, currentPrinter.PPI);
      inspector.ShowElement(element);
      ctlTemplate.ApplyBounds(resize, element.Location.Rectangle);
    }

    /// <summary>
    /// Appends a tree node with the element's name and type icon and the element itself to the
    /// combo, so both gain the same index; null is ignored.
    /// </summary>
    internal void addElementToLists(DRAROVEL_PrintLayoutElement _el)
    {
      if (_el == null)
        return;
      tvStructure.BeginUpdate();
      TreeNode node = tvStructure.Nodes.Add(_el.Name);
      setNodeImage(node, _el);
      tvStructure.EndUpdate();
      cmbElements.Items.Add(_el);
    }

    /// <summary>
    /// EndEdit is called while cmbElements still holds the old selection. Setting SelectedIndex
    /// raises doElementChange only when the index actually changes, so -1 calls it directly to
    /// clear tree, inspector and item focus even when nothing was selected.
    /// </summary>
    internal void selectElement(int _index)
    {
      inspector.EndEdit(cmbElements);
      cmbElements.SelectedIndex = _index;
      if (_index == -1)
        doElementChange(null, new EventArgs());
    }

    /// <summary>
    /// Removes entry _index from tree and combo and then selects a neighbour. It acts only when the
    /// index is valid and is the selected tree node. The tree handler is detached while the node
    /// goes, so the tree's own reselection cannot select an element by a shifted index. Example:
    /// removing index 2 of 3 leaves 2 entries and selects index 1; removing the only entry selects
    /// -1.
    /// </summary>
    internal void removeElementFromLists(int _index)
    {
      if (_index < 0 || _index >= cmbElements.Items.Count)
        return;
      if (tvStructure.SelectedNode == null || tvStructure.SelectedNode.Index != _index)
        return;
      tvStructure.AfterSelect -= new TreeViewEventHandler(doStructureAfterSelect);
      tvStructure.Nodes.RemoveAt(_index);
      tvStructure.AfterSelect += new TreeViewEventHandler(doStructureAfterSelect);
      cmbElements.Items.RemoveAt(_index);
      if (cmbElements.Items.Count > _index)
        selectElement(_index);
      else
        selectElement(_index - 1);
    }

    /// <summary>
    /// Rebases the paths of graphic and north arrow elements: each path is made absolute against
    /// the folder of workTemplate.TemplatePath, or workingFolder without a path, then made relative
    /// to _curTemplate, or workingFolder when that is empty. Callers pass a folder and change
    /// TemplatePath only afterwards, because the absolute path is resolved from the path still set.
    /// The selected element is reshown in the inspector when _updateGraphics is true.
    /// </summary>
    internal void updateRelativePaths(string _curTemplate, bool _updateGraphics)
    {
      string absPath, relPath;
      int count = cmbElements.Items.Count;
      for (int i = 0; i < count; i++) {
        DRAROVEL_PrintLayoutElement element = (DRAROVEL_PrintLayoutElement)cmbElements.Items[i];
        if (element is DRAROVEL_PrintLayoutGraphic) {
          if (LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
            absPath = LorlaRel.RENNORIX.__Global.GetPathAbsolute(workingFolder, (element as DRAROVEL_PrintLayoutGraphic).Path);
          else
            absPath = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath), (element as DRAROVEL_PrintLayoutGraphic).Path);
          if (LorlaRel.RTL.__Global.IsStringEmpty(_curTemplate))
            relPath = LorlaRel.RENNORIX.__Global.GetPathRelative(workingFolder, absPath);
          else
            relPath = LorlaRel.RENNORIX.__Global.GetPathRelative(_curTemplate, absPath);
          (element as DRAROVEL_PrintLayoutGraphic).Path = relPath;
          if (_updateGraphics && i == cmbElements.SelectedIndex)
            inspector.ShowElement(element);
        }
        else if (element is DRAROVEL_PrintLayoutNorthArrow) {
          if (LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
            absPath = LorlaRel.RENNORIX.__Global.GetPathAbsolute(workingFolder, (element as DRAROVEL_PrintLayoutNorthArrow).Path);
          else
            absPath = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath), (element as DRAROVEL_PrintLayoutNorthArrow).Path);
          if (LorlaRel.RTL.__Global.IsStringEmpty(_curTemplate))
            relPath = LorlaRel.RENNORIX.__Global.GetPathRelative(workingFolder, absPath);
          else
            relPath = LorlaRel.RENNORIX.__Global.GetPathRelative(_curTemplate, absPath);
          (element as DRAROVEL_PrintLayoutNorthArrow).Path = relPath;
          if (_updateGraphics && i == cmbElements.SelectedIndex)
            inspector.ShowElement(element);
        }
      }
    }

    /// <summary>
    /// For each non-empty template viewer, builds an off-screen DRAROVEL_ViewerBmp holding one
    /// bitmap layer exported from the live viewer. The live viewer is locked, its background color
    /// cleared and its scale forced to the template scale when one is set, and all three are put
    /// back in finally. An export failure is swallowed, leaving that off-screen viewer without a
    /// layer. viewersReady is set only after the loop.
    /// </summary>
    internal void prepareViewers()
    {
      LayerBuildContext ctx = new LayerBuildContext();
      ctx.form = this;
      restoreViewerExtents();
      int count = workTemplate.GIS_ViewerCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate[i] != null && !workTemplate[i].IsEmpty) {
          // The array grows to i+1 for each non-empty viewer, so earlier slots keep their viewers.
          // Example: three viewers of which only 1 and 3 are non-empty end with length 4 and slots
          // 0 and 2 null.
          Array.Resize<DRAROVEL_ViewerBmp>(ref viewers, i + 1);
          viewers[i] = null;
          ctx.lp = null;
          int width, height;
          // Only a WinForms viewer window gives a size; other viewer types pass 0 x 0 to
          // buildLayer.
          if (workTemplate[i] is DRAROVEL_ViewerWnd) {
            width = (workTemplate[i] as DRAROVEL_ViewerWnd).Width;
            height = (workTemplate[i] as DRAROVEL_ViewerWnd).Height;
          }
          else {
            width = 0;
            height = 0;
          }
          double scale = workTemplate[i].ScaleAsFloat;
          DRAROVEL_Color color = workTemplate[i].Color;
          try {
            workTemplate[i].Lock();
            workTemplate[i].Color = DRAROVEL_Color.None;
            if (workTemplate.get_GIS_ViewerScale(i) > 0d)
              workTemplate[i].ScaleAsFloat = workTemplate.get_GIS_ViewerScale(i);
            try {
              // The PPI handed to the export is screen PPI scaled by the ratio of the viewer's own
              // scale to the forced template scale. Example: ppiFix(96)=96, own scale 0.002,
              // template scale 0.001 gives 192.
              buildLayer(ref ctx, workTemplate[i], workTemplate.get_GIS_ViewerExtent(i), width, height,
                         (int)LorlaRel.RTL.__Global.RoundS(ppiFix(96) * scale / workTemplate[i].ScaleAsFloat));
            } catch (Exception) {
            }
          } finally {
            workTemplate[i].Color = color;
            if (workTemplate.get_GIS_ViewerScale(i) > 0d)
              workTemplate[i].ScaleAsFloat = scale;
            workTemplate[i].Unlock();
          }
          // The 100 x 100 size is only a start; doDrawMap calls SetSize when an item asks for a
          // different size.
          viewers[i] = new DRAROVEL_ViewerBmp(100, 100);
          viewers[i].Lock();
          if (ctx.lp != null)
            viewers[i].Add(ctx.lp);
          try {
            // If the SharpDX renderer cannot be created the exception is swallowed and Renderer is
            // left unassigned here.
            viewers[i].Renderer = new LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX();
          } catch (Exception) {
          }
          // The template decides per viewer whether the saved background color is shown; otherwise
          // the map gets no background color.
          if (workTemplate.get_GIS_UseViewerColor(i))
            viewers[i].Color = color;
          else
            viewers[i].Color = DRAROVEL_Color.None;
          viewers[i].Unlock();
          // A second Lock and Unlock sets extent, scale and PPI the same way doDrawMap does, with
          // CustomPPI cleared before extent and scale are set.
          viewers[i].Lock();
          viewers[i].CustomPPI = 0;
          viewers[i].VisibleExtent = workTemplate.get_GIS_ViewerExtent(i);
          if (workTemplate.get_GIS_ViewerScale(i) != 0d)
            viewers[i].ScaleAsFloat = workTemplate.get_GIS_ViewerScale(i);
          viewers[i].CustomPPI = currentPrinter.PPI;
          viewers[i].RestrictedDrag = false;
          viewers[i].Unlock();
        }
      }
      viewersReady = true;
    }

    /// <summary>
    /// Copies legend, scale and north arrow settings from the source template's controls back onto
    /// workTemplate's controls of the same index, undoing what doDrawControl wrote onto them. The
    /// source control is cast to the same type as the workTemplate control, so both templates must
    /// hold matching control types at each index. Fonts and WPF brushes are created new rather than
    /// shared.
    /// </summary>
    internal void restoreControls()
    {
      int count = workTemplate.GIS_LegendCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate.get_GIS_Legend(i) != null) {
          if (workTemplate.get_GIS_Legend(i) is DRAROVEL_ControlLegend) {
            DRAROVEL_ControlLegend dst = workTemplate.get_GIS_Legend(i) as DRAROVEL_ControlLegend;
            DRAROVEL_ControlLegend src = sourceTemplate.get_GIS_Legend(i) as DRAROVEL_ControlLegend;
            dst.CompactView = src.CompactView;
            dst.DrawIconStyle = src.DrawIconStyle;
            dst.ReverseOrder = src.ReverseOrder;
            dst.Font = new System.Drawing.Font(src.Font.Name, src.Font.Size);
            dst.ForeColor = src.ForeColor;
          }
          if (workTemplate.get_GIS_Legend(i) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend) {
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend dst = workTemplate.get_GIS_Legend(i) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend;
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend src = sourceTemplate.get_GIS_Legend(i) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend;
            dst.CompactView = src.CompactView;
            dst.DrawIconStyle = src.DrawIconStyle;
            dst.ReverseOrder = src.ReverseOrder;
            dst.FontFamily = src.FontFamily;
            dst.FontSize = src.FontSize;
            dst.Foreground = new System.Windows.Media.SolidColorBrush(src.Foreground.Color);
          }
        }
      }
      count = workTemplate.GIS_ScaleCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate.get_GIS_Scale(i) != null) {
          if (workTemplate.get_GIS_Scale(i) is DRAROVEL_ControlScale) {
            DRAROVEL_ControlScale dst = workTemplate.get_GIS_Scale(i) as DRAROVEL_ControlScale;
            DRAROVEL_ControlScale src = sourceTemplate.get_GIS_Scale(i) as DRAROVEL_ControlScale;
            dst.Dividers = src.Dividers;
            dst.DividerColor1 = src.DividerColor1;
            dst.DividerColor2 = src.DividerColor2;
            dst.Font = new System.Drawing.Font(src.Font.Name, src.Font.Size);
            dst.ForeColor = src.ForeColor;
          }
          if (workTemplate.get_GIS_Scale(i) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale) {
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale dst = workTemplate.get_GIS_Scale(i) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale;
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale src = sourceTemplate.get_GIS_Scale(i) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale;
            dst.Dividers = src.Dividers;
            dst.DividerColor1 = new System.Windows.Media.SolidColorBrush(src.DividerColor1.Color);
            dst.DividerColor2 = new System.Windows.Media.SolidColorBrush(src.DividerColor2.Color);
            dst.FontFamily = new System.Windows.Media.FontFamily(src.FontFamily.Source);
            dst.FontSize = src.FontSize;
            dst.Foreground = new System.Windows.Media.SolidColorBrush(src.Foreground.Color);
          }
        }
      }
      count = workTemplate.GIS_NorthArrowCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate.get_GIS_NorthArrow(i) != null) {
          if (workTemplate.get_GIS_NorthArrow(i) is DRAROVEL_ControlNorthArrow) {
            DRAROVEL_ControlNorthArrow dst = workTemplate.get_GIS_NorthArrow(i) as DRAROVEL_ControlNorthArrow;
            DRAROVEL_ControlNorthArrow src = sourceTemplate.get_GIS_NorthArrow(i) as DRAROVEL_ControlNorthArrow;
            dst.Style = src.Style;
            dst.Color1 = src.Color1;
            dst.Color2 = src.Color2;
            dst.Path = src.Path;
          }
          if (workTemplate.get_GIS_NorthArrow(i) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow) {
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow dst = workTemplate.get_GIS_NorthArrow(i) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow;
            LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow src = sourceTemplate.get_GIS_NorthArrow(i) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow;
            dst.SymbolStyle = src.SymbolStyle;
            dst.Color1 = src.Color1;
            dst.Color2 = src.Color2;
            dst.Path = src.Path;
          }
        }
      }
    }

    /// <summary>
    /// Builds a printer template from the current geometry, restores the template controls and
    /// previews page 1 through printManager, whose Template is workTemplate. Errors are shown as a
    /// message, and the printer object is freed either way.
    /// </summary>
    internal void showPreview()
    {
      DRAROVEL_PrinterTemplate printer = new DRAROVEL_PrinterTemplate(currentPrinter.PageSize, currentPrinter.PrintArea, currentPrinter.PPI);
      try {
        try {
          restoreControls();
          ctlPreview.Preview(1, printManager, printer);
        } catch (Exception ex) {
          LorlaRel.RTL.__Global.ShowMessage(ex.Message);
        }
      } finally {
        object obj = printer;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    /// <summary>
    /// Returns true only when the template was written. An existing path is rebuilt from its folder
    /// and base name with a .ttktemplate extension, relative paths are rebased onto that folder,
    /// and the builder writes the file; the path is stored and saveResult set only after the write
    /// succeeds. A failure is shown as a message and returns false.
    /// </summary>
    internal bool saveTemplate()
    {
      bool result = false;
      if (LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath)) {
        // An unsaved template goes to Save As. Success is reported only if a path was saved.
        doSaveAsClick(null, new EventArgs());
        result = !LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath);
      }
      else {
        string path = LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath) + LorlaRel.RENNORIX.__Global.GetFileNameNoExt(workTemplate.TemplatePath) + ".ttktemplate";
        updateRelativePaths(LorlaRel.RENNORIX.__Global.GetFilePath(path), true);
        try {
          builder.SaveToFile(path);
          workTemplate.TemplatePath = path;
          saveResult = DialogResult.OK;
          result = true;
        } catch (Exception ex) {
          LorlaRel.RTL.__Global.ShowMessage(ex.Message);
        }
      }
      return result;
    }

    /// <summary>
    /// Resets each existing viewer's extent and scale in workTemplate to the source template's
    /// values; drawing, viewer building and previews call it first so each starts from the caller's
    /// extents.
    /// </summary>
    internal void restoreViewerExtents()
    {
      int count = workTemplate.GIS_ViewerCount;
      for (int i = 1; i <= count; i++) {
        if (workTemplate[i] != null) {
          workTemplate.set_GIS_ViewerExtent(i, sourceTemplate.get_GIS_ViewerExtent(i));
          workTemplate.set_GIS_ViewerScale(i, sourceTemplate.get_GIS_ViewerScale(i));
        }
      }
    }

    /// <summary>
    /// Shows export progress as the localized text and a truncated percentage: Pos 37 of EndPos 80
    /// gives 46.25, shown as 46%. A non-positive EndPos clears the label. DoEvents lets the label
    /// repaint during the export, and lets other queued events run as well.
    /// </summary>
    internal void doBusy(object _sender, DRAROVEL_BusyEventArgs _e)
    {
      if (_e.EndPos <= 0L)
        lblProgress.Text = "";
      else
        lblProgress.Text = LorlaRel.RTL.__Global.Format("%s %d%%", new object[] {
          LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_PAINT),
          LorlaRel.RTL.__Global.TruncS((double)_e.Pos / (double)_e.EndPos * 100d)
        });
      Application.DoEvents();
    }

    /// <summary>
    /// Clearing the path makes loadTemplate rebuild from workTemplate under the name
    /// "untitled.ttktemplate".
    /// </summary>
    internal void doNewClick(object _sender, EventArgs _e)
    {
      workTemplate.TemplatePath = "";
      loadTemplate();
    }

    /// <summary>
    /// A file that fails to load is reported, and the previous path is put back and loaded again so
    /// the designer returns to the template it had.
    /// </summary>
    internal void doOpenClick(object _sender, EventArgs _e)
    {
      dlgOpen.FileName = "";
      dlgOpen.InitialDirectory = workingFolder;
      if (dlgOpen.ShowDialog() == DialogResult.OK) {
        string oldPath = workTemplate.TemplatePath;
        try {
          workTemplate.TemplatePath = dlgOpen.FileName;
          loadTemplate();
        } catch (Exception ex) {
          LorlaRel.RTL.__Global.ShowMessage(ex.Message);
          workTemplate.TemplatePath = oldPath;
          loadTemplate();
        }
      }
    }

    /// <summary>
    /// Suggests the current file with a .ttktemplate extension in its folder, or templateName in
    /// workingFolder when unsaved. On confirmation paths are rebased onto the chosen folder before
    /// writing; TemplatePath, the caption and saveResult change only after the write succeeds. On
    /// failure the paths are rebased onto oldFolder; TemplatePath was not changed, so they are
    /// resolved from the same base as before.
    /// </summary>
    internal void doSaveAsClick(object _sender, EventArgs _e)
    {
      string oldFolder;
      if (!LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath)) {
        oldFolder = LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath);
        string path = LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath) + LorlaRel.RENNORIX.__Global.GetFileNameNoExt(workTemplate.TemplatePath) + ".ttktemplate";
        dlgSave.FileName = LorlaRel.RENNORIX.__Global.GetFileName(path);
        dlgSave.InitialDirectory = LorlaRel.RENNORIX.__Global.GetFilePath(path);
      }
      else {
        oldFolder = workingFolder;
        dlgSave.FileName = templateName;
        dlgSave.InitialDirectory = workingFolder;
      }
      if (dlgSave.ShowDialog() == DialogResult.OK) {
        try {
          updateRelativePaths(LorlaRel.RENNORIX.__Global.GetFilePath(dlgSave.FileName), true);
          builder.SaveToFile(dlgSave.FileName);
          workTemplate.TemplatePath = dlgSave.FileName;
          setTemplateName(LorlaRel.RENNORIX.__Global.GetFileName(workTemplate.TemplatePath));
          saveResult = DialogResult.OK;
        } catch (Exception ex) {
          LorlaRel.RTL.__Global.ShowMessage(ex.Message);
          updateRelativePaths(oldFolder, true);
        }
      }
    }

    /// <summary>
    /// Builds the printer list: entry 0 is the localized printers entry, which doPrinterChange
    /// treats as a request for the print dialog, followed by the 20 page-size names. A page not in
    /// the list is inserted at index 1 and selected. doPrinterChange is detached while selecting so
    /// filling does not change the printer, and the finally block reattaches it.
    /// </summary>
    internal void fillPrinters(string _page)
    {
      cmbPrinters.SelectedIndexChanged -= new EventHandler(doPrinterChange);
      try {
        cmbPrinters.BeginUpdate();
        cmbPrinters.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_PRINTERS));
        for (int i = 0; i <= 19; i++)
          cmbPrinters.Items.Add(DRAROVEL_PageSizeTable.Table[i].Name);
        int idx = cmbPrinters.Items.IndexOf(_page);
        if (idx >= 0)
          cmbPrinters.SelectedIndex = idx;
        else {
          cmbPrinters.Items.Insert(1, _page);
          cmbPrinters.SelectedIndex = 1;
        }
        cmbPrinters.EndUpdate();
      } finally {
        cmbPrinters.SelectedIndexChanged += new EventHandler(doPrinterChange);
      }
    }

    /// <summary>
    /// Selects a printer name without running doPrinterChange; a name not yet listed is inserted at
    /// index 1, pushing later entries down.
    /// </summary>
    internal void selectPrinter(string _printer)
    {
      cmbPrinters.SelectedIndexChanged -= new EventHandler(doPrinterChange);
      try {
        int idx = cmbPrinters.Items.IndexOf(_printer);
        if (idx >= 0)
          cmbPrinters.SelectedIndex = idx;
        else {
          cmbPrinters.Items.Insert(1, _printer);
          cmbPrinters.SelectedIndex = 1;
        }
      } finally {
        cmbPrinters.SelectedIndexChanged += new EventHandler(doPrinterChange);
      }
    }

    /// <summary>
    /// Entry 0 opens the print dialog: on OK the chosen printer is listed and set with its own
    /// orientation; on cancel the combo goes back to the current printer name. Any other entry is
    /// set with the checkbox's orientation. pageChanged runs only when currentPrinter.Name differs
    /// from before.
    /// </summary>
    internal void doPrinterChange(object _sender, EventArgs _e)
    {
      string oldName = currentPrinter.Name;
      if (cmbPrinters.SelectedIndex == 0) {
        PrintDocument doc = new PrintDocument();
        PrintDialog dlg = new PrintDialog();
        try {
          dlg.Document = doc;
          dlg.UseEXDialog = true;
          if (dlg.ShowDialog() == DialogResult.OK) {
            selectPrinter(doc.PrinterSettings.PrinterName);
            setPrinter(doc.PrinterSettings.PrinterName, true);
          }
          else
            selectPrinter(currentPrinter.Name);
        } finally {
          object obj = dlg;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          obj = doc;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      else
        setPrinter(cmbPrinters.Items[cmbPrinters.SelectedIndex].ToString(), false);
      if (currentPrinter.Name != oldName)
        pageChanged();
    }

    /// <summary>
    /// Swaps page and print area only when the checkbox disagrees with the page shape. Example:
    /// 2480 x 3508 with Landscape checked becomes 3508 x 2480; a square page never swaps.
    /// ctlTemplate gets the new geometry before pageChanged recomputes bounds.
    /// </summary>
    internal void doLandscapeClick(object _sender, EventArgs _e)
    {
      if ((chkLandscape.Checked && currentPrinter.PageSize.Y > currentPrinter.PageSize.X) ||
          (!chkLandscape.Checked && currentPrinter.PageSize.X > currentPrinter.PageSize.Y)) {
        currentPrinter.PageSize = LorlaRel.RTL.__Global.Point(currentPrinter.PageSize.Y, currentPrinter.PageSize.X);
        currentPrinter.PrintArea = LorlaRel.RTL.__Global.Rect(currentPrinter.PrintArea.Top, currentPrinter.PrintArea.Left, currentPrinter.PrintArea.Bottom, currentPrinter.PrintArea.Right);
        ctlTemplate.SetPrinter(currentPrinter.PageSize, currentPrinter.PrintArea, currentPrinter.PPI);
        pageChanged();
      }
    }

    /// <summary>
    /// The flag is shared through Settings and is also read by pageChanged to choose between an
    /// immediate and a deferred bounds update.
    /// </summary>
    internal void doWireframeClick(object _sender, EventArgs _e)
    {
      __Global.Settings.PrinterSimulation = chkWireframe.Checked;
      ctlTemplate.InvalidateElements();
    }

    /// <summary>
    /// The preview shows only while the button is held: mouse-down rebuilds the preview surface for
    /// the current page, switches to the preview page and renders it, and doPreviewMouseUp switches
    /// back.
    /// </summary>
    internal void doPreviewMouseDown(object _sender, MouseEventArgs _e)
    {
      DRAROVEL_PrinterTemplate printer = new DRAROVEL_PrinterTemplate(currentPrinter.PageSize, currentPrinter.PrintArea, currentPrinter.PPI);
      try {
        ctlPreview.Recreate(printer);
      } finally {
        object obj = printer;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
      pageControl.SelectedTab = tabPreview;
      refreshPreview(_sender, _e);
    }

    internal void doPreviewMouseUp(object _sender, MouseEventArgs _e)
    {
      pageControl.SelectedTab = tabModel;
    }

    /// <summary>
    /// Closing by any route other than the OK and Cancel buttons asks T_CloseForm first. The close
    /// is cancelled unless that dialog returns OK, and with Save chosen it is cancelled again when
    /// saving fails. The dialog is freed in finally.
    /// </summary>
    internal void doFormClosing(object _sender, FormClosingEventArgs _e)
    {
      T_CloseForm dlg = new T_CloseForm();
      try {
        DialogResult res = dlg.ShowDialog();
        _e.Cancel = true;
        if (res == DialogResult.OK) {
          _e.Cancel = false;
          if (dlg.Save && !saveTemplate())
            _e.Cancel = true;
        }
      } finally {
        object obj = dlg;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    /// <summary>
    /// Re-places the five toolbar buttons from the tools panel width, each one button width further
    /// along, using the same negative offsets as initControls, and stretches the header labels and
    /// element combo to the new width.
    /// </summary>
    internal void doSplitterMoved(object _sender, SplitterEventArgs _e)
    {
      int width = pnlTools.Width;
      __Global.PlaceControl(this.RightToLeft, null, btnMoveUp, -(width - btnMoveUp.Width), btnMoveUp.Width);
      __Global.PlaceControl(this.RightToLeft, null, btnMoveDown, -(width - 2 * btnMoveDown.Width), btnMoveDown.Width);
      __Global.PlaceControl(this.RightToLeft, null, btnMoveFront, -(width - 3 * btnMoveFront.Width), btnMoveFront.Width);
      __Global.PlaceControl(this.RightToLeft, null, btnMoveBack, -(width - 4 * btnMoveBack.Width), btnMoveBack.Width);
      __Global.PlaceControl(this.RightToLeft, null, btnDelete, -(width - 5 * btnDelete.Width), btnDelete.Width);
      __Global.PlaceControl(this.RightToLeft, null, lblStructure, 0, width);
      __Global.PlaceControl(this.RightToLeft, null, lblInspector, 0, width);
      __Global.PlaceControl(this.RightToLeft, null, cmbElements, 0, width);
      __Global.PlaceControl(this.RightToLeft, null, lblPalette, 0, width);
    }

    /// <summary>
    /// Runs only on the preview page. The elements are written to temp.ttktemplate in the temp
    /// folder with paths rebased onto that folder, and TemplatePath points there while showPreview
    /// runs. In finally the paths are rebased onto the old template's folder while TemplatePath
    /// still names the temp file, and only then is the old path restored; swapping these two steps
    /// would resolve the paths against the wrong folder.
    /// </summary>
    internal void refreshPreview(object _sender, EventArgs _e)
    {
      if (pageControl.SelectedTab == tabPreview) {
        string oldPath = workTemplate.TemplatePath;
        try {
          restoreViewerExtents();
          string tempFolder = LorlaRel.RENNORIX.__Global.GetTempFolder();
          updateRelativePaths(tempFolder, false);
          builder.SaveToFile(string.Concat(tempFolder, "\\temp", ".ttktemplate"));
          workTemplate.TemplatePath = string.Concat(tempFolder, "\\temp", ".ttktemplate");
          showPreview();
        } finally {
          updateRelativePaths(LorlaRel.RENNORIX.__Global.GetFilePath(oldPath), false);
          workTemplate.TemplatePath = oldPath;
        }
      }
    }

    /// <summary>
    /// The minimum width is the pages' minimum plus splitter and right panel plus the window frame,
    /// Width minus client width; the minimum height is kept.
    /// </summary>
    internal void doRightPanelResize(object _sender, EventArgs _e)
    {
      MinimumSize = new Size(pnlPages.MinimumSize.Width + splitter.Width + pnlRight.Width + Width - ClientRectangle.Width, MinimumSize.Height);
    }

    /// <summary>
    /// Moves the selected element one place later. Tree node and combo item are moved with their
    /// selection handlers detached, so the moves cannot select by a stale index; builder and
    /// ctlTemplate are then moved by the same step so all four orders still match. The last element
    /// cannot move down. Focus returns to the tree.
    /// </summary>
    internal void doMoveDownClick(object _sender, EventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      if (idx > -1 && idx < cmbElements.Items.Count - 1) {
        tvStructure.BeginUpdate();
        tvStructure.AfterSelect -= new TreeViewEventHandler(doStructureAfterSelect);
        TreeNode node = tvStructure.Nodes[idx];
        tvStructure.Nodes.RemoveAt(idx);
        tvStructure.Nodes.Insert(idx + 1, node);
        tvStructure.SelectedNode = node;
        tvStructure.AfterSelect += new TreeViewEventHandler(doStructureAfterSelect);
        tvStructure.EndUpdate();
        cmbElements.BeginUpdate();
        cmbElements.SelectedIndexChanged -= new EventHandler(doElementChange);
        object item = cmbElements.Items[idx];
        cmbElements.Items.RemoveAt(idx);
        cmbElements.Items.Insert(idx + 1, item);
        cmbElements.SelectedIndex = idx + 1;
        cmbElements.SelectedIndexChanged += new EventHandler(doElementChange);
        cmbElements.EndUpdate();
        builder.MoveElement(idx, 1);
        ctlTemplate.MoveElementDown(idx);
      }
      ActiveControl = tvStructure;
    }

    /// <summary>
    /// Same steps one place earlier; index 0 cannot move up, and MoveElement gets -1.
    /// </summary>
    internal void doMoveUpClick(object _sender, EventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      if (idx > 0 && idx < cmbElements.Items.Count) {
        tvStructure.BeginUpdate();
        tvStructure.AfterSelect -= new TreeViewEventHandler(doStructureAfterSelect);
        TreeNode node = tvStructure.Nodes[idx];
        tvStructure.Nodes.RemoveAt(idx);
        tvStructure.Nodes.Insert(idx - 1, node);
        tvStructure.SelectedNode = node;
        tvStructure.AfterSelect += new TreeViewEventHandler(doStructureAfterSelect);
        tvStructure.EndUpdate();
        cmbElements.BeginUpdate();
        cmbElements.SelectedIndexChanged -= new EventHandler(doElementChange);
        object item = cmbElements.Items[idx];
        cmbElements.Items.RemoveAt(idx);
        cmbElements.Items.Insert(idx - 1, item);
        cmbElements.SelectedIndex = idx - 1;
        cmbElements.SelectedIndexChanged += new EventHandler(doElementChange);
        cmbElements.EndUpdate();
        builder.MoveElement(idx, -1);
        ctlTemplate.MoveElementUp(idx);
      }
      ActiveControl = tvStructure;
    }

    /// <summary>
    /// Moves the selected element to index 0; the builder offset is -idx, for example -3 from index
    /// 3. Index 0 is left alone.
    /// </summary>
    internal void doMoveBackClick(object _sender, EventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      if (idx > 0 && idx < cmbElements.Items.Count) {
        tvStructure.BeginUpdate();
        tvStructure.AfterSelect -= new TreeViewEventHandler(doStructureAfterSelect);
        TreeNode node = tvStructure.Nodes[idx];
        tvStructure.Nodes.RemoveAt(idx);
        tvStructure.Nodes.Insert(0, node);
        tvStructure.SelectedNode = node;
        tvStructure.AfterSelect += new TreeViewEventHandler(doStructureAfterSelect);
        tvStructure.EndUpdate();
        cmbElements.BeginUpdate();
        cmbElements.SelectedIndexChanged -= new EventHandler(doElementChange);
        object item = cmbElements.Items[idx];
        cmbElements.Items.RemoveAt(idx);
        cmbElements.Items.Insert(0, item);
        cmbElements.SelectedIndex = 0;
        cmbElements.SelectedIndexChanged += new EventHandler(doElementChange);
        cmbElements.EndUpdate();
        builder.MoveElement(idx, -idx);
        ctlTemplate.MoveElementBack(idx);
      }
      ActiveControl = tvStructure;
    }

    /// <summary>
    /// Moves the selected element to the last index; the builder offset is last - idx, for example
    /// 4 - 1 = 3 with five elements and index 1.
    /// </summary>
    internal void doMoveFrontClick(object _sender, EventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      if (idx > -1 && idx < cmbElements.Items.Count - 1) {
        int last = cmbElements.Items.Count - 1;
        tvStructure.BeginUpdate();
        tvStructure.AfterSelect -= new TreeViewEventHandler(doStructureAfterSelect);
        TreeNode node = tvStructure.Nodes[idx];
        tvStructure.Nodes.RemoveAt(idx);
        tvStructure.Nodes.Insert(last, node);
        tvStructure.SelectedNode = node;
        tvStructure.AfterSelect += new TreeViewEventHandler(doStructureAfterSelect);
        tvStructure.EndUpdate();
        cmbElements.BeginUpdate();
        cmbElements.SelectedIndexChanged -= new EventHandler(doElementChange);
        object item = cmbElements.Items[idx];
        cmbElements.Items.RemoveAt(idx);
        cmbElements.Items.Insert(last, item);
        cmbElements.SelectedIndex = last;
        cmbElements.SelectedIndexChanged += new EventHandler(doElementChange);
        cmbElements.EndUpdate();
        builder.MoveElement(idx, last - idx);
        ctlTemplate.MoveElementFront(idx);
      }
      ActiveControl = tvStructure;
    }

    /// <summary>
    /// Deletes only when the selected index is valid and ctlTemplate has that item focused. Builder
    /// and item are removed before the list entries, and removeElementFromLists then selects a
    /// neighbour. The finally block returns focus to the tree even on an early return.
    /// </summary>
    internal void doDeleteClick(object _sender, EventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      try {
        if (idx < 0 || idx >= cmbElements.Items.Count)
          return;
        if (!ctlTemplate.IsFocused(idx))
          return;
        builder.RemoveElement(idx);
        ctlTemplate.DeleteElement(idx);
        removeElementFromLists(idx);
      } finally {
        ActiveControl = tvStructure;
      }
    }

    /// <summary>
    /// Tree selection drives the combo; the index check keeps tree and combo from re-selecting each
    /// other, since doElementChange also sets the tree's selection.
    /// </summary>
    internal void doStructureAfterSelect(object _sender, TreeViewEventArgs _e)
    {
      if (tvStructure.Nodes.Count == 0)
        return;
      if (cmbElements.SelectedIndex != _e.Node.Index)
        selectElement(_e.Node.Index);
    }

    /// <summary>
    /// Only the number and units from the combo's text go into DTSI; sign and prefix are dropped.
    /// </summary>
    internal void doSnapChange(object _sender, EventArgs _e)
    {
      string sign = null;
      string prefix = null;
      string number = null;
      string units = null;
      LorlaRel.RENNORIX.__Global.SplitNumberAsText((_sender as DRAROVEL_SizeComboBox).Value, ref sign, ref prefix, ref number, ref units);
      __Global.Settings.DTSI.SetValues(number + units);
    }

    /// <summary>
    /// Shows the size dialog with snap units and returns "SIZE:" followed by factor and unit when
    /// the dialog ends with OK, otherwise an empty string. The result is read right after Execute
    /// returns, so it is picked up only if the callback has run by then. The dialog is freed in
    /// finally.
    /// </summary>
    internal string doSnapCustom(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
    {
      SnapSizeResult state = new SnapSizeResult();
      state.val = "";
      state.dlg_size = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm(this);
      try {
        state.dlg_size.FillSnapUnits();
        Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> proc = new Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult>(state.doSizeResult);
        state.dlg_size.Execute((DRAROVEL_HelpEvent)null, proc);
        return state.val;
      } finally {
        object obj = state.dlg_size;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        state.dlg_size = (LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm)obj;
      }
    }

    /// <summary>
    /// Mirrors the combo selection into the tree, the inspector and ctlTemplate's focused item; -1
    /// clears all three.
    /// </summary>
    internal void doElementChange(object _sender, EventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      if (idx == -1) {
        tvStructure.SelectedNode = null;
        inspector.ShowElement(null);
      }
      else {
        if (tvStructure.SelectedNode == null || tvStructure.SelectedNode.Index != idx)
          tvStructure.SelectedNode = tvStructure.Nodes[idx];
        DRAROVEL_PrintLayoutElement element = (DRAROVEL_PrintLayoutElement)cmbElements.Items[idx];
        if (element != null)
          inspector.ShowElement(element);
      }
      ctlTemplate.SetFocused(idx);
    }

    /// <summary>
    /// Fills an inspector combo as the inspector builds it for the selected element, keyed by the
    /// editor's Name. For map, legend, scale and north arrow, entry 0 is "none" and entry i the
    /// i-th template object, so the combo index equals the element's Index. Text and graphic combos
    /// have "none" for Index -1, "user" for Index 0 and template entries from 2 on. Text and path
    /// editors are disabled unless Index is 0.
    /// </summary>
    internal void doInspectorInit(object _sender, T_ElementEventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      if (idx == -1)
        return;
      string name = (_sender as Control).Name;
      ComboBox combo;
      int count;
      if (name == "IndexMap") {
        combo = _sender as ComboBox;
        combo.BeginUpdate();
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NONE));
        count = workTemplate.GIS_ViewerCount;
        for (int i = 1; i <= count; i++) {
          if (workTemplate[i] != null && workTemplate[i] is DRAROVEL_ViewerWnd)
            combo.Items.Add((workTemplate[i] as DRAROVEL_ViewerWnd).Name);
          else if (workTemplate[i] != null && workTemplate[i] is LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd)
            combo.Items.Add((workTemplate[i] as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd).Name);
          else
            combo.Items.Add("");
        }
        combo.EndUpdate();
        // Example: a map with Index 2 selects entry 2; Index 9 with three viewers selects "none".
        if (_e.Element.Index >= 0 && _e.Element.Index <= workTemplate.GIS_ViewerCount)
          combo.SelectedIndex = _e.Element.Index;
        else
          combo.SelectedIndex = 0;
      }
      if (name == "IndexLegend") {
        combo = _sender as ComboBox;
        combo.BeginUpdate();
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NONE));
        count = workTemplate.GIS_LegendCount;
        for (int i = 1; i <= count; i++) {
          if (workTemplate.get_GIS_Legend(i) != null && workTemplate.get_GIS_Legend(i) is IGIS_PrintableControl)
            combo.Items.Add(workTemplate.get_GIS_Legend(i).InternalName);
          else
            combo.Items.Add("");
        }
        combo.EndUpdate();
        if (_e.Element.Index >= 0 && _e.Element.Index <= workTemplate.GIS_LegendCount)
          combo.SelectedIndex = _e.Element.Index;
        else
          combo.SelectedIndex = 0;
      }
      if (name == "IndexScale") {
        combo = _sender as ComboBox;
        combo.BeginUpdate();
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NONE));
        count = workTemplate.GIS_ScaleCount;
        for (int i = 1; i <= count; i++) {
          if (workTemplate.get_GIS_Scale(i) != null && workTemplate.get_GIS_Scale(i) is IGIS_PrintableControl)
            combo.Items.Add(workTemplate.get_GIS_Scale(i).InternalName);
          else
            combo.Items.Add("");
        }
        combo.EndUpdate();
        if (_e.Element.Index >= 0 && _e.Element.Index <= workTemplate.GIS_ScaleCount)
          combo.SelectedIndex = _e.Element.Index;
        else
          combo.SelectedIndex = 0;
      }
      if (name == "IndexNorthArrow") {
        combo = _sender as ComboBox;
        combo.BeginUpdate();
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NONE));
        count = workTemplate.GIS_NorthArrowCount;
        for (int i = 1; i <= count; i++) {
          if (workTemplate.get_GIS_NorthArrow(i) != null && workTemplate.get_GIS_NorthArrow(i) is IGIS_PrintableControl)
            combo.Items.Add(workTemplate.get_GIS_NorthArrow(i).InternalName);
          else
            combo.Items.Add("");
        }
        combo.EndUpdate();
        if (_e.Element.Index >= 0 && _e.Element.Index <= workTemplate.GIS_NorthArrowCount)
          combo.SelectedIndex = _e.Element.Index;
        else
          combo.SelectedIndex = 0;
      }
      if (name == "IndexText") {
        combo = _sender as ComboBox;
        combo.BeginUpdate();
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NONE));
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_USER));
        count = workTemplate.TextCount;
        for (int i = 1; i <= count; i++) {
          if (!LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.get_Text(i)))
            combo.Items.Add(workTemplate.get_Text(i));
          else
            combo.Items.Add("[empty]");
        }
        combo.EndUpdate();
        // Text Index maps to the combo as -1 to 0, 0 to 1 and k to k+1. An index past the list or
        // at an empty text is rewritten to 0 on the element, so it falls back to user text.
        if (_e.Element.Index == -1)
          combo.SelectedIndex = 0;
        else if (_e.Element.Index == 0)
          combo.SelectedIndex = 1;
        else if (_e.Element.Index > 0 && _e.Element.Index <= workTemplate.TextCount &&
                 !LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.get_Text(_e.Element.Index)))
          combo.SelectedIndex = _e.Element.Index + 1;
        else {
          _e.Element.Index = 0;
          combo.SelectedIndex = 1;
        }
      }
      if (name == "IndexGraphics") {
        combo = _sender as ComboBox;
        combo.BeginUpdate();
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NONE));
        combo.Items.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_USER));
        count = workTemplate.GraphicCount;
        for (int i = 1; i <= count; i++) {
          // Template graphics show as "Graphic[ i ]", with a placeholder for empty slots, so combo
          // positions stay aligned with slot numbers.
          if (workTemplate.get_Graphic(i) != null)
            combo.Items.Add(string.Concat("Graphic[ ", i.ToString(), " ]"));
          else
            combo.Items.Add("[not defined]");
        }
        combo.EndUpdate();
        if (_e.Element.Index == -1)
          combo.SelectedIndex = 0;
        else if (_e.Element.Index == 0)
          combo.SelectedIndex = 1;
        else if (_e.Element.Index > 0 && _e.Element.Index <= workTemplate.GraphicCount &&
                 workTemplate.get_Graphic(_e.Element.Index) != null)
          combo.SelectedIndex = _e.Element.Index + 1;
        else {
          _e.Element.Index = 0;
          combo.SelectedIndex = 1;
        }
      }
      if (name == "Text" && _e.Element.Index != 0)
        inspector.EnableAttribute("Text", false);
      if (name == "GraphicsPath" && _e.Element.Index != 0)
        inspector.EnableAttribute("GraphicsPath", false);
      if (name == "GraphicsPathBtn" && _e.Element.Index != 0)
        inspector.EnableAttribute("GraphicsPathBtn", false);
    }

    /// <summary>
    /// Writes one changed inspector editor back to the selected element, chosen by the editor's
    /// Name, then repaints its item. Legend, scale and north arrow settings call InvalidateCache,
    /// while map, text, box and graphic changes call Invalidate.
    /// </summary>
    internal void doInspectorChange(object _sender, EventArgs _e)
    {
      string sign = null;
      string prefix = null;
      string number = null;
      string units = null;
      int idx = cmbElements.SelectedIndex;
      if (idx == -1)
        return;
      DRAROVEL_PrintLayoutElement element = (DRAROVEL_PrintLayoutElement)cmbElements.Items[idx];
      string name = (_sender as Control).Name;
      int sel;
      if (name == "IndexMap") {
        element.Index = (_sender as ComboBox).SelectedIndex;
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "IndexLegend" || name == "IndexScale" || name == "IndexNorthArrow") {
        element.Index = (_sender as ComboBox).SelectedIndex;
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "IndexText") {
        // Combo index sel maps back as 0 to -1, 1 to 0 and k to k-1 when template text k-1 is not
        // empty; otherwise the combo returns to "user" and Index becomes 0. Only user text leaves
        // the Text editor enabled. Example: sel 3 picks template text 2.
        sel = (_sender as ComboBox).SelectedIndex;
        if (sel == 0) {
          element.Index = -1;
          inspector.EnableAttribute("Text", false);
        }
        else if (sel == 1) {
          element.Index = 0;
          inspector.EnableAttribute("Text", true);
        }
        else if (!LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.get_Text(sel - 1))) {
          element.Index = sel - 1;
          inspector.EnableAttribute("Text", false);
        }
        else {
          (_sender as ComboBox).SelectedIndex = 1;
          element.Index = 0;
          inspector.EnableAttribute("Text", true);
        }
        // The item caption is refreshed from the element name after the index change.
        ctlTemplate[idx].Text = element.Name;
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "IndexGraphics") {
        // Same mapping for graphics, except a template slot must hold a graphic; both path editors
        // are enabled only for a user graphic.
        sel = (_sender as ComboBox).SelectedIndex;
        if (sel == 0) {
          element.Index = -1;
          inspector.EnableAttribute("GraphicsPath", false);
          inspector.EnableAttribute("GraphicsPathBtn", false);
        }
        else if (sel == 1) {
          element.Index = 0;
          inspector.EnableAttribute("GraphicsPath", true);
          inspector.EnableAttribute("GraphicsPathBtn", true);
        }
        else if (workTemplate.get_Graphic(sel - 1) != null) {
          element.Index = (_sender as ComboBox).SelectedIndex - 1;
          inspector.EnableAttribute("GraphicsPath", false);
          inspector.EnableAttribute("GraphicsPathBtn", false);
        }
        else {
          (_sender as ComboBox).SelectedIndex = 1;
          element.Index = 0;
          inspector.EnableAttribute("GraphicsPath", true);
          inspector.EnableAttribute("GraphicsPathBtn", true);
        }
        ctlTemplate[idx].Text = element.Name;
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "BoxColor") {
        (element as DRAROVEL_PrintLayoutBox).Color = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "BoxFrame") {
        (element as DRAROVEL_PrintLayoutBox).FrameColor = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "BoxWidth") {
        // FrameWidth takes the number parsed as a float together with its units.
        LorlaRel.RENNORIX.__Global.SplitNumberAsText((_sender as DRAROVEL_SizeComboBox).Value, ref sign, ref prefix, ref number, ref units);
        (element as DRAROVEL_PrintLayoutBox).FrameWidth.SetValues(LorlaRel.RTL.__Global.StrToFloat(number), units);
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "TextColor") {
        switch (element.ElementType) {
          case DRAROVEL_PrintLayoutElementType.Legend:
            (element as DRAROVEL_PrintLayoutLegend).FontColor = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
            ctlTemplate[idx].InvalidateCache();
            break;
          case DRAROVEL_PrintLayoutElementType.Scale:
            (element as DRAROVEL_PrintLayoutScale).FontColor = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
            ctlTemplate[idx].InvalidateCache();
            break;
          case DRAROVEL_PrintLayoutElementType.Text:
            (element as DRAROVEL_PrintLayoutText).Color = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
            ctlTemplate[idx].Invalidate();
            break;
        }
      }
      else if (name == "TextBgColor") {
        (element as DRAROVEL_PrintLayoutText).BackgroundColor = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "FontName") {
        switch (element.ElementType) {
          case DRAROVEL_PrintLayoutElementType.Legend:
            (element as DRAROVEL_PrintLayoutLegend).Font = (_sender as DRAROVEL_FontNameComboBox).Value;
            ctlTemplate[idx].InvalidateCache();
            break;
          case DRAROVEL_PrintLayoutElementType.Scale:
            (element as DRAROVEL_PrintLayoutScale).Font = (_sender as DRAROVEL_FontNameComboBox).Value;
            ctlTemplate[idx].InvalidateCache();
            break;
          case DRAROVEL_PrintLayoutElementType.Text:
            (element as DRAROVEL_PrintLayoutText).Font = (_sender as DRAROVEL_FontNameComboBox).Value;
            ctlTemplate[idx].Invalidate();
            break;
        }
      }
      else if (name == "FontSize") {
        switch (element.ElementType) {
          case DRAROVEL_PrintLayoutElementType.Legend:
            // Font sizes keep only the integer value of the number; the units are dropped.
            LorlaRel.RENNORIX.__Global.SplitNumberAsText((_sender as DRAROVEL_SizeComboBox).Value, ref sign, ref prefix, ref number, ref units);
            (element as DRAROVEL_PrintLayoutLegend).FontSize = LorlaRel.RTL.__Global.StrToInt(number);
            ctlTemplate[idx].InvalidateCache();
            break;
          case DRAROVEL_PrintLayoutElementType.Scale:
            LorlaRel.RENNORIX.__Global.SplitNumberAsText((_sender as DRAROVEL_SizeComboBox).Value, ref sign, ref prefix, ref number, ref units);
            (element as DRAROVEL_PrintLayoutScale).FontSize = LorlaRel.RTL.__Global.StrToInt(number);
            ctlTemplate[idx].InvalidateCache();
            break;
          case DRAROVEL_PrintLayoutElementType.Text:
            LorlaRel.RENNORIX.__Global.SplitNumberAsText((_sender as DRAROVEL_SizeComboBox).Value, ref sign, ref prefix, ref number, ref units);
            (element as DRAROVEL_PrintLayoutText).Size = LorlaRel.RTL.__Global.StrToInt(number);
            ctlTemplate[idx].Invalidate();
            break;
        }
      }
      else if (name == "TextAlign") {
        switch ((_sender as ComboBox).SelectedIndex) {
          case 0:
            (element as DRAROVEL_PrintLayoutText).Align = DRAROVEL_LabelAlignment.LeftJustify;
            break;
          case 1:
            (element as DRAROVEL_PrintLayoutText).Align = DRAROVEL_LabelAlignment.Center;
            break;
          case 2:
            (element as DRAROVEL_PrintLayoutText).Align = DRAROVEL_LabelAlignment.RightJustify;
            break;
        }
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "GraphicsPath") {
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "CompactView") {
        switch ((_sender as ComboBox).SelectedIndex) {
          case 0:
            (element as DRAROVEL_PrintLayoutLegend).CompactView = false;
            break;
          case 1:
            (element as DRAROVEL_PrintLayoutLegend).CompactView = true;
            break;
        }
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "DrawIconStyle") {
        switch ((_sender as ComboBox).SelectedIndex) {
          case 0:
            (element as DRAROVEL_PrintLayoutLegend).DrawIconStyle = DRAROVEL_LegendIconStyle.Default;
            break;
          case 1:
            (element as DRAROVEL_PrintLayoutLegend).DrawIconStyle = DRAROVEL_LegendIconStyle.Rectangular;
            break;
        }
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "ReverseOrder") {
        switch ((_sender as ComboBox).SelectedIndex) {
          case 0:
            (element as DRAROVEL_PrintLayoutLegend).ReverseOrder = false;
            break;
          case 1:
            (element as DRAROVEL_PrintLayoutLegend).ReverseOrder = true;
            break;
        }
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "Dividers") {
        (element as DRAROVEL_PrintLayoutScale).Dividers = (_sender as ComboBox).SelectedIndex + 1;
        // The divider count set just above is the combo index plus one, so entry 0 means one
        // divider.
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "DividerColor1") {
        (element as DRAROVEL_PrintLayoutScale).DividerColor1 = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "DividerColor2") {
        (element as DRAROVEL_PrintLayoutScale).DividerColor2 = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "Color1") {
        (element as DRAROVEL_PrintLayoutNorthArrow).Color1 = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "Color2") {
        (element as DRAROVEL_PrintLayoutNorthArrow).Color2 = DRAROVEL_PrintUtils.TextToColor((_sender as DRAROVEL_ColorComboBox).Value);
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "NarrowStyle") {
        // The selected style text is parsed with Arrow1 as the fallback.
        ComboBox combo = _sender as ComboBox;
        (element as DRAROVEL_PrintLayoutNorthArrow).Style = LorlaRel.RENNORIX.__Global.ParamNorthArrowStyle(combo.Items[combo.SelectedIndex].ToString(), DRAROVEL_ControlNorthArrowStyle.Arrow1);
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "NarrowPath") {
        ctlTemplate[idx].InvalidateCache();
      }
    }

    /// <summary>
    /// Handles button-like inspector editors for the selected element. Edge panels open a position
    /// dialog set up with the page geometry and the edge's value, units and anchor; on OK the edge
    /// is stored, the panel updated and the element's rectangle recomputed and applied to its item.
    /// Path buttons pick an image and store it relative to the template folder, or workingFolder
    /// when unsaved. FontStyle edits a text element's style.
    /// </summary>
    internal void doInspectorClick(object _sender, EventArgs _e)
    {
      string name = (_sender as Control).Name;
      int idx = cmbElements.SelectedIndex;
      if (idx == -1)
        return;
      DRAROVEL_PrintLayoutElement element = (DRAROVEL_PrintLayoutElement)cmbElements.Items[idx];
      object obj;
      if (name == "Left" || name == "Top" || name == "Right" || name == "Bottom") {
        DRAROVEL_PositionPanel panel = _sender as DRAROVEL_PositionPanel;
        DRAROVEL_ControlPrintPositionForm positionForm = new DRAROVEL_ControlPrintPositionForm();
        try {
          if (name == "Left")
            ((Form)positionForm).Text = string.Concat(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION), ": ", LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_LEFT));
          else if (name == "Top")
            ((Form)positionForm).Text = string.Concat(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION), ": ", LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_TOP));
          else if (name == "Right")
            ((Form)positionForm).Text = string.Concat(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION), ": ", LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_RIGHT));
          else if (name == "Bottom")
            ((Form)positionForm).Text = string.Concat(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_POSITION), ": ", LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_BOTTOM));
          positionForm.PPI = currentPrinter.PPI;
          positionForm.PrintArea = currentPrinter.PrintArea;
          positionForm.PageWidth = currentPrinter.PageSize.X;
          positionForm.PageHeight = currentPrinter.PageSize.Y;
          positionForm.AnchorCache = panel.AnchorCache;
          if (name == "Left") {
            // Left and Right are limited by the page width, Top and Bottom by the page height.
            positionForm.MaxValue = currentPrinter.PageSize.X;
            positionForm.SetValues(element.Location.Left.Value, DRAROVEL_PrintUtils.UnitToText(element.Location.Left.Units), element.Location.Left.Anchor);
          }
          else if (name == "Top") {
            positionForm.MaxValue = currentPrinter.PageSize.Y;
            positionForm.SetValues(element.Location.Top.Value, DRAROVEL_PrintUtils.UnitToText(element.Location.Top.Units), element.Location.Top.Anchor);
          }
          else if (name == "Right") {
            positionForm.MaxValue = currentPrinter.PageSize.X;
            positionForm.SetValues(element.Location.Right.Value, DRAROVEL_PrintUtils.UnitToText(element.Location.Right.Units), element.Location.Right.Anchor);
          }
          else if (name == "Bottom") {
            positionForm.MaxValue = currentPrinter.PageSize.Y;
            positionForm.SetValues(element.Location.Bottom.Value, DRAROVEL_PrintUtils.UnitToText(element.Location.Bottom.Units), element.Location.Bottom.Anchor);
          }
          if (positionForm.Execute(helpEvent) == DialogResult.OK) {
            if (name == "Left") {
              element.Location.Left.SetValues(positionForm.GetValue(), positionForm.GetUnit(), positionForm.GetAnchor());
              panel.Value = element.Location.Left.AsText();
            }
            else if (name == "Right") {
              element.Location.Right.SetValues(positionForm.GetValue(), positionForm.GetUnit(), positionForm.GetAnchor());
              panel.Value = element.Location.Right.AsText();
            }
            else if (name == "Top") {
              element.Location.Top.SetValues(positionForm.GetValue(), positionForm.GetUnit(), positionForm.GetAnchor());
              panel.Value = element.Location.Top.AsText();
            }
            else if (name == "Bottom") {
              element.Location.Bottom.SetValues(positionForm.GetValue(), positionForm.GetUnit(), positionForm.GetAnchor());
              panel.Value = element.Location.Bottom.AsText();
            }
            panel.Invalidate();
            element.Location.UpdateRectangle(currentPrinter.PrintArea, currentPrinter.PageSize.X, currentPrinter.PageSize.Y, currentPrinter.PPI);
            ctlTemplate.ApplyBounds(ctlTemplate[idx], element.Location.Rectangle);
          }
        } finally {
          obj = positionForm;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      else if (name == "GraphicsPathBtn") {
        OpenFileDialog dlg = new OpenFileDialog();
        try {
          dlg.Filter = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FILTER_IMG);
          dlg.InitialDirectory = LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath);
          if (dlg.ShowDialog() == DialogResult.OK) {
            if (!LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
              (element as DRAROVEL_PrintLayoutGraphic).Path = LorlaRel.RENNORIX.__Global.GetPathRelative(LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath), dlg.FileName);
            else
              (element as DRAROVEL_PrintLayoutGraphic).Path = LorlaRel.RENNORIX.__Global.GetPathRelative(workingFolder, dlg.FileName);
            (_sender as T_PathButton).TextBox.Text = (element as DRAROVEL_PrintLayoutGraphic).Path;
            inspector.InvalidateToolTip((_sender as T_PathButton).TextBox);
            // The path text box is passed as sender, so doInspectorChange branches on that box's
            // Name.
            doInspectorChange((_sender as T_PathButton).TextBox, new EventArgs());
          }
        } finally {
          obj = dlg;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      else if (name == "NarrowPathBtn") {
        OpenFileDialog dlg = new OpenFileDialog();
        try {
          dlg.Filter = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FILTER_IMG);
          dlg.InitialDirectory = LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath);
          if (dlg.ShowDialog() == DialogResult.OK) {
            if (!LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
              (element as DRAROVEL_PrintLayoutNorthArrow).Path = LorlaRel.RENNORIX.__Global.GetPathRelative(LorlaRel.RENNORIX.__Global.GetFilePath(workTemplate.TemplatePath), dlg.FileName);
            else
              (element as DRAROVEL_PrintLayoutNorthArrow).Path = LorlaRel.RENNORIX.__Global.GetPathRelative(workingFolder, dlg.FileName);
            (_sender as T_PathButton).TextBox.Text = (element as DRAROVEL_PrintLayoutNorthArrow).Path;
            inspector.InvalidateToolTip((_sender as T_PathButton).TextBox);
            doInspectorChange((_sender as T_PathButton).TextBox, new EventArgs());
          }
        } finally {
          obj = dlg;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
      else if (name == "FontStyle") {
        DRAROVEL_ControlFontStyleForm fontForm = new DRAROVEL_ControlFontStyleForm();
        try {
          if (element.ElementType == DRAROVEL_PrintLayoutElementType.Text)
            fontForm.FontStyle = (element as DRAROVEL_PrintLayoutText).Style;
          // The dialog opens for any element, but only a Text element stores the style; other
          // types just repaint.
          if (fontForm.Execute() == DialogResult.OK) {
            if (element.ElementType == DRAROVEL_PrintLayoutElementType.Text) {
              (element as DRAROVEL_PrintLayoutText).Style = fontForm.FontStyle;
              ((Panel)(_sender as DRAROVEL_FontStylePanel)).Text = DRAROVEL_PrintUtils.FontStyleToText((element as DRAROVEL_PrintLayoutText).Style);
              (_sender as DRAROVEL_FontStylePanel).Invalidate();
              inspector.InvalidateToolTip(_sender as DRAROVEL_FontStylePanel);
            }
            ctlTemplate[idx].Invalidate();
          }
        } finally {
          obj = fontForm;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
      }
    }

    /// <summary>
    /// Enter in the name, text or path boxes commits the value through doInspectorExit while focus
    /// stays; marking the key handled keeps it from being processed further.
    /// </summary>
    internal void doInspectorKeyPress(object _sender, KeyPressEventArgs _e)
    {
      string name = (_sender as Control).Name;
      if ((name == "Name" || name == "Text" || name == "NarrowPath" || name == "GraphicsPath") && _e.KeyChar == '\r') {
        if (_sender is TextBox)
          (_sender as TextBox).SelectAll();
        doInspectorExit(_sender, new EventArgs());
        _e.Handled = true;
      }
    }

    /// <summary>
    /// SelectAll is queued with BeginInvoke, so it runs after the focus change that raised Enter
    /// has been handled.
    /// </summary>
    internal void doInspectorEnter(object _sender, EventArgs _e)
    {
      TextBox textBox = _sender as TextBox;
      textBox.BeginInvoke(new Action(textBox.SelectAll));
    }

    /// <summary>
    /// Commits text editors when they lose focus, or on Enter. A changed name updates the tree
    /// node, the combo slot and the item caption; reassigning the same element to its combo slot
    /// makes the combo show the new name. Text and path changes update the element and repaint its
    /// item.
    /// </summary>
    internal void doInspectorExit(object _sender, EventArgs _e)
    {
      int idx = cmbElements.SelectedIndex;
      if (idx == -1)
        return;
      DRAROVEL_PrintLayoutElement element = (DRAROVEL_PrintLayoutElement)cmbElements.Items[idx];
      string name = (_sender as Control).Name;
      if (name == "Name") {
        if (element.Name != (_sender as TextBox).Text) {
          element.Name = (_sender as TextBox).Text;
          string newName = element.Name;
          tvStructure.Nodes[idx].Text = newName;
          cmbElements.Items[idx] = element;
          ctlTemplate[idx].Text = newName;
          ctlTemplate[idx].Invalidate();
        }
      }
      else if (name == "Text") {
        (element as DRAROVEL_PrintLayoutText).Text = (_sender as TextBox).Text;
        inspector.InvalidateToolTip(_sender as TextBox);
        ctlTemplate[idx].Invalidate();
      }
      else if (name == "NarrowPath") {
        (element as DRAROVEL_PrintLayoutNorthArrow).Path = (_sender as TextBox).Text;
        inspector.InvalidateToolTip(_sender as TextBox);
        ctlTemplate[idx].InvalidateCache();
      }
      else if (name == "GraphicsPath") {
        (element as DRAROVEL_PrintLayoutGraphic).Path = (_sender as TextBox).Text;
        inspector.InvalidateToolTip(_sender as TextBox);
        ctlTemplate[idx].Invalidate();
      }
    }

    /// <summary>
    /// Answers the "CUSTOM" entry of inspector combos. Color editors open a color dialog starting
    /// at white and return the chosen color as an "ARGB" parameter text with the ARGB value in hex;
    /// BoxWidth and FontSize open the size dialog, with no decimals for font size. It returns null
    /// for other values, other editors and a cancelled color dialog.
    /// </summary>
    internal string doInspectorCustom(object _sender, DRAROVEL_ComboBoxHelperCustomEventArgs _e)
    {
      CustomSizeResult state = new CustomSizeResult();
      string result = null;
      if (_e.Value == "CUSTOM") {
        string name = (_sender as Control).Name;
        object obj;
        if (name == "DividerColor1" || name == "DividerColor2" || name == "Color1" || name == "Color2" ||
            name == "BoxColor" || name == "BoxFrame" || name == "TextColor" || name == "TextBgColor") {
          DRAROVEL_ColorDialog dlg = new DRAROVEL_ColorDialog();
          try {
            if (dlg.Execute(DRAROVEL_Color.White) == DialogResult.OK) {
              DRAROVEL_Color color = dlg.AlphaColor;
              result = LorlaRel.RENNORIX.__Global.ConstructParamAsText("ARGB", LorlaRel.RTL.__Global.IntToHex((int)color.ARGB, 2), "");
            }
          } finally {
            obj = dlg;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
          }
        }
        else if (name == "BoxWidth") {
          state.dlg_size = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm(this);
          try {
            DRAROVEL_HelpEvent help = null;
            state.dlg_size.FillPrintWidthUnits();
            Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> proc = new Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult>(state.doWidthResult);
            state.dlg_size.Execute(help, proc);
            // The size is read right after Execute, so it is picked up only if the callback has
            // run by then.
            result = state.val;
          } finally {
            obj = state.dlg_size;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            state.dlg_size = (LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm)obj;
          }
        }
        else if (name == "FontSize") {
          state.dlg_size = new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm(this);
          try {
            DRAROVEL_HelpEvent help = null;
            state.dlg_size.FillPrintFontSizeUnits();
            state.dlg_size.Precision = 0;
            Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> proc = new Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult>(state.doFontSizeResult);
            state.dlg_size.Execute(help, proc);
            result = state.val;
          } finally {
            obj = state.dlg_size;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            state.dlg_size = (LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm)obj;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// A left click on a palette node arms creation of that node's element type; nodes are matched
    /// by their localized text, the same strings initControls used to create them.
    /// </summary>
    internal void doPaletteMouseDown(object _sender, MouseEventArgs _e)
    {
      if (_e.Button != MouseButtons.Left)
        return;
      TreeNode node = tvPalette.GetNodeAt(_e.X, _e.Y);
      if (node == null)
        return;
      if (node.Text == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_MAP))
        startNewElement(DRAROVEL_PrintLayoutElementType.Map);
      if (node.Text == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_LEGEND))
        startNewElement(DRAROVEL_PrintLayoutElementType.Legend);
      if (node.Text == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_SCALE))
        startNewElement(DRAROVEL_PrintLayoutElementType.Scale);
      if (node.Text == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_NORTHARROW))
        startNewElement(DRAROVEL_PrintLayoutElementType.NorthArrow);
      if (node.Text == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_BOX))
        startNewElement(DRAROVEL_PrintLayoutElementType.Box);
      if (node.Text == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_TEXT))
        startNewElement(DRAROVEL_PrintLayoutElementType.Text);
      if (node.Text == LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_GRAPHIC))
        startNewElement(DRAROVEL_PrintLayoutElementType.Graphic);
    }

    /// <summary>
    /// The dialog closes only after a successful save. The closing handler is detached first so the
    /// close prompt does not appear.
    /// </summary>
    protected internal override void btnOKClick(object _sender, EventArgs _e)
    {
      if (saveTemplate()) {
        FormClosing -= new FormClosingEventHandler(doFormClosing);
        base.btnOKClick(_sender, _e);
      }
    }

    /// <summary>
    /// Closes without saving or asking; if the form's result is Cancel, Execute still reports OK
    /// when a save happened earlier.
    /// </summary>
    protected internal override void btnCancelClick(object _sender, EventArgs _e)
    {
      FormClosing -= new FormClosingEventHandler(doFormClosing);
      base.btnCancelClick(_sender, _e);
    }

    /// <summary>
    /// Sizes are scaled with ppiFix. KeyPreview lets OnKeyDown see arrow and Delete keys before the
    /// focused child control, and the closing handler asks before other ways of closing.
    /// </summary>
    protected internal override void initForm()
    {
      ((Form)this).Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER);
      Name = "DRAROVEL_ControlPrintTemplateDesignerForm";
      Size = new Size(ppiFix(896), ppiFix(803));
      MaximizeBox = true;
      StartPosition = FormStartPosition.CenterScreen;
      KeyPreview = true;
      ((Form)this).MinimumSize = new Size(0, ppiFix(460));
      FormClosing += new FormClosingEventHandler(doFormClosing);
    }

    /// <summary>
    /// Builds the whole control tree. The order of imlSource entries sets the icon indexes: 0 down,
    /// 1 up, 2 front, 3 back, 4 delete, then 5 to 11 for map, legend, scale, north arrow, box, text
    /// and graphic, as setNodeImage and the palette expect.
    /// </summary>
    protected internal override void initControls()
    {
      imlIcons = new ImageList();
      imlSource = new ImageList();
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_DOWN), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_UP), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_FRONT), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_BACK), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_DEL), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_VIEWERWND), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_LEGEND), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_SCALE), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_NORTHARROW), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_BOX), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_TEXT), Color.Fuchsia);
      imlSource.Images.Add(new Bitmap(LorlaRel.RENNORIX.Properties.Resources.DRAROVEL_TEMPLATEDESIGNER_GRAPHICS), Color.Fuchsia);

      AnchorStyles anchorTopLeading, anchorTopTrailing, anchorBottomLeading, anchorBottomTrailing;
      // Anchors are mirrored for right-to-left layouts, so the leading edge is the right edge
      // there.
      if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
        anchorTopLeading = AnchorStyles.Top | AnchorStyles.Right;
        anchorTopTrailing = AnchorStyles.Top | AnchorStyles.Left;
        anchorBottomLeading = AnchorStyles.Bottom | AnchorStyles.Right;
        anchorBottomTrailing = AnchorStyles.Bottom | AnchorStyles.Left;
      }
      else {
        anchorTopLeading = AnchorStyles.Top | AnchorStyles.Left;
        anchorTopTrailing = AnchorStyles.Top | AnchorStyles.Right;
        anchorBottomLeading = AnchorStyles.Bottom | AnchorStyles.Left;
        anchorBottomTrailing = AnchorStyles.Bottom | AnchorStyles.Right;
      }
      // These widths are in 96-DPI units and go through ppiFix where used.
      int panelWidth = 190;
      int toolsWidth = 185;
      int snapWidth;
      int buttonSize = 22;

      pnlTop = new Panel();
      cmbPrinters = new ComboBox();
      chkLandscape = new CheckBox();
      chkWireframe = new CheckBox();
      btnPreview = new Button();
      lblProgress = new Label();
      btnMoveUp = new T_speedButton();
      btnMoveDown = new T_speedButton();
      btnMoveFront = new T_speedButton();
      btnMoveBack = new T_speedButton();
      btnDelete = new T_speedButton();
      toolTip = new ToolTip();
      pnlButtons = new Panel();
      btnSaveAs = new Button();
      btnOpen = new Button();
      btnNew = new Button();
      pnlRight = new Panel();
      splitter = new Splitter();
      pnlPages = new Panel();
      pnlRightMargin = new Panel();
      pnlTools = new T_PanelSelectorProjections();
      pnlStructure = new Panel();
      pnlInspector = new Panel();
      pnlPalette = new Panel();
      pnlStructureHeader = new Panel();
      lblStructure = new Label();
      tvStructure = new TreeView();
      pnlInspectorHeader = new Panel();
      lblInspector = new Label();
      lblSnap = new Label();
      cmbSnap = new DRAROVEL_SizeComboBox();
      cmbElements = new ComboBox();
      inspector = new T_TemplateObjectInspector();
      pnlPaletteHeader = new Panel();
      lblPalette = new Label();
      pnlPaletteFooter = new Panel();
      tvPalette = new TreeView();
      pageControl = new T_ViewerTab();
      tabModel = new TabPage();
      tabPreview = new TabPage();
      ctlTemplate = new T_ControlPrintTemplate();
      ctlPreview = new DRAROVEL_ControlPrintPreviewTemplateDesigner();

      SuspendLayout();
      pnlTop.SuspendLayout();
      pnlButtons.SuspendLayout();
      pnlRight.SuspendLayout();
      pnlTools.SuspendLayout();
      pnlStructure.SuspendLayout();
      pnlStructureHeader.SuspendLayout();
      pnlInspector.SuspendLayout();
      pnlInspectorHeader.SuspendLayout();
      inspector.SuspendLayout();
      pnlPalette.SuspendLayout();
      pnlPaletteHeader.SuspendLayout();
      pnlPages.SuspendLayout();
      pageControl.SuspendLayout();
      tabModel.SuspendLayout();
      tabPreview.SuspendLayout();

      // Docking follows the reverse of the order in Controls, so pnlTop and pnlButtons, added
      // last, take the full width first, pnlRight and the splitter follow, and pnlPages fills the
      // rest.
      Controls.Add(pnlPages);
      Controls.Add(splitter);
      Controls.Add(pnlRight);
      Controls.Add(pnlButtons);
      Controls.Add(pnlTop);

      // top panel
      pnlTop.BorderStyle = BorderStyle.None;
      pnlTop.Dock = DockStyle.Top;
      pnlTop.Height = ppiFix(25);
      pnlTop.TabIndex = 1;
      pnlTop.Controls.Add(cmbPrinters);
      pnlTop.Controls.Add(chkLandscape);
      pnlTop.Controls.Add(chkWireframe);
      pnlTop.Controls.Add(btnPreview);
      pnlTop.Controls.Add(lblProgress);
      pnlTop.Controls.Add(btnMoveUp);
      pnlTop.Controls.Add(btnMoveDown);
      pnlTop.Controls.Add(btnMoveFront);
      pnlTop.Controls.Add(btnMoveBack);
      pnlTop.Controls.Add(btnDelete);

      cmbPrinters.Top = ppiFix(3);
      __Global.PlaceControl(this.RightToLeft, null, cmbPrinters, ppiFix(8), ppiFix(180));
      cmbPrinters.Anchor = anchorTopLeading;
      cmbPrinters.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbPrinters.MaxDropDownItems = 10;
      cmbPrinters.DropDownHeight = 108;
      // doPrinterChange is wired before any items exist; fillPrinters detaches it while it fills
      // the list.
      cmbPrinters.SelectedIndexChanged += new EventHandler(doPrinterChange);

      chkLandscape.Top = ppiFix(3);
      __Global.PlaceControl(this.RightToLeft, cmbPrinters, chkLandscape, ppiFix(15), ppiFix(80));
      chkLandscape.Anchor = anchorTopLeading;
      chkLandscape.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_LANDSCAPE);
      chkLandscape.Checked = false;
      // Click is used rather than CheckedChanged, so code that sets Checked does not run
      // doLandscapeClick.
      chkLandscape.Click += new EventHandler(doLandscapeClick);

      chkWireframe.Top = ppiFix(3);
      __Global.PlaceControl(this.RightToLeft, chkLandscape, chkWireframe, ppiFix(5), ppiFix(95));
      chkWireframe.Anchor = anchorTopLeading;
      chkWireframe.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_WIREFRAME);
      chkWireframe.Checked = false;
      chkWireframe.Click += new EventHandler(doWireframeClick);

      btnPreview.Top = cmbPrinters.Top - ppiFix(1);
      btnPreview.Height = cmbPrinters.Height + ppiFix(1);
      __Global.PlaceControl(this.RightToLeft, chkWireframe, btnPreview, ppiFix(10), ppiFix(100));
      btnPreview.Anchor = anchorTopLeading;
      btnPreview.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_PREVIEW);
      // Mouse-down and mouse-up are handled instead of Click, giving the hold-to-preview
      // behaviour.
      btnPreview.MouseDown += new MouseEventHandler(doPreviewMouseDown);
      btnPreview.MouseUp += new MouseEventHandler(doPreviewMouseUp);

      lblProgress.Top = chkWireframe.Top;
      lblProgress.Text = "";
      __Global.PlaceControl(this.RightToLeft, btnPreview, lblProgress, ppiFix(20), ppiFix(100));
      lblProgress.Anchor = anchorTopLeading;

      btnMoveUp.Top = ppiFix(3);
      btnMoveUp.Height = ppiFix(buttonSize);
      // The offset is negative, -(190 - 22) = -168 units for this button and 22 less in magnitude
      // for each following one, with the trailing anchor; doSplitterMoved recomputes the same
      // offsets from the tools panel width.
      __Global.PlaceControl(this.RightToLeft, null, btnMoveUp, ppiFix(-(panelWidth - buttonSize)), ppiFix(buttonSize));
      btnMoveUp.Anchor = anchorTopTrailing;
      btnMoveUp.ImageList = imlIcons;
      btnMoveUp.ImageIndex = 1;
      btnMoveUp.Click += new EventHandler(doMoveUpClick);

      btnMoveDown.Top = ppiFix(3);
      btnMoveDown.Height = ppiFix(buttonSize);
      __Global.PlaceControl(this.RightToLeft, null, btnMoveDown, ppiFix(-(panelWidth - 2 * buttonSize)), ppiFix(buttonSize));
      btnMoveDown.Anchor = anchorTopTrailing;
      btnMoveDown.ImageList = imlIcons;
      btnMoveDown.ImageIndex = 0;
      btnMoveDown.Click += new EventHandler(doMoveDownClick);

      btnMoveFront.Top = ppiFix(3);
      btnMoveFront.Height = ppiFix(buttonSize);
      __Global.PlaceControl(this.RightToLeft, null, btnMoveFront, ppiFix(-(panelWidth - 3 * buttonSize)), ppiFix(buttonSize));
      btnMoveFront.Anchor = anchorTopTrailing;
      btnMoveFront.ImageList = imlIcons;
      btnMoveFront.ImageIndex = 2;
      btnMoveFront.Click += new EventHandler(doMoveFrontClick);

      btnMoveBack.Top = ppiFix(3);
      btnMoveBack.Height = ppiFix(buttonSize);
      __Global.PlaceControl(this.RightToLeft, null, btnMoveBack, ppiFix(-(panelWidth - 4 * buttonSize)), ppiFix(buttonSize));
      btnMoveBack.Anchor = anchorTopTrailing;
      btnMoveBack.ImageList = imlIcons;
      btnMoveBack.ImageIndex = 3;
      btnMoveBack.Click += new EventHandler(doMoveBackClick);

      btnDelete.Top = ppiFix(3);
      btnDelete.Height = ppiFix(buttonSize);
      __Global.PlaceControl(this.RightToLeft, null, btnDelete, ppiFix(-(panelWidth - 5 * buttonSize)), ppiFix(buttonSize));
      btnDelete.Anchor = anchorTopTrailing;
      btnDelete.ImageList = imlIcons;
      btnDelete.ImageIndex = 4;
      btnDelete.Click += new EventHandler(doDeleteClick);

      toolTip.SetToolTip(btnMoveUp, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_MOVEUP));
      toolTip.SetToolTip(btnMoveDown, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_MOVEDOWN));
      toolTip.SetToolTip(btnMoveFront, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_MOVEFRONT));
      toolTip.SetToolTip(btnMoveBack, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_MOVEBACK));
      toolTip.SetToolTip(btnDelete, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_DELETE));

      // bottom panel
      pnlButtons.BorderStyle = BorderStyle.None;
      pnlButtons.Dock = DockStyle.Bottom;
      pnlButtons.Height = ppiFix(40);
      pnlButtons.TabIndex = 0;
      // btnHelp, btnOK and btnCancel are not declared in this class, so they come from the base
      // form.
      pnlButtons.Controls.Add(btnHelp);
      pnlButtons.Controls.Add(btnNew);
      pnlButtons.Controls.Add(btnOpen);
      pnlButtons.Controls.Add(btnSaveAs);
      pnlButtons.Controls.Add(btnOK);
      pnlButtons.Controls.Add(btnCancel);

      btnHelp.Top = pnlButtons.Height - btnHelp.Height - ppiFix(8);
      __Global.PlaceControl(this.RightToLeft, null, btnHelp, ppiFix(8), ppiFix(80));
      btnHelp.Anchor = anchorBottomLeading;

      btnCancel.Top = pnlButtons.Height - btnCancel.Height - ppiFix(8);
      __Global.PlaceControl(this.RightToLeft, null, btnCancel, ppiFix(-8), ppiFix(80));
      btnCancel.Anchor = anchorBottomTrailing;

      btnOK.Top = pnlButtons.Height - btnOK.Height - ppiFix(8);
      // OK is placed relative to Cancel, Save As relative to OK with a wider 16-unit gap, then
      // Open and New follow in a chain, all anchored to the trailing bottom corner.
      __Global.PlaceControl(this.RightToLeft, btnCancel, btnOK, ppiFix(-8), ppiFix(80));
      btnOK.Anchor = anchorBottomTrailing;

      btnSaveAs.Height = btnOK.Height;
      btnSaveAs.Top = pnlButtons.Height - btnSaveAs.Height - ppiFix(8);
      btnSaveAs.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_SAVEAS);
      __Global.PlaceControl(this.RightToLeft, btnOK, btnSaveAs, ppiFix(-16), ppiFix(80));
      btnSaveAs.Anchor = anchorBottomTrailing;
      btnSaveAs.Click += new EventHandler(doSaveAsClick);

      dlgSave = new SaveFileDialog();
      dlgSave.Filter = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FILTER_SAVE);
      dlgSave.DefaultExt = "*.ttktemplate";
      dlgSave.OverwritePrompt = true;

      btnOpen.Height = btnOK.Height;
      btnOpen.Top = pnlButtons.Height - btnOpen.Height - ppiFix(8);
      btnOpen.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_OPEN);
      __Global.PlaceControl(this.RightToLeft, btnSaveAs, btnOpen, ppiFix(-8), ppiFix(80));
      btnOpen.Anchor = anchorBottomTrailing;
      btnOpen.Click += new EventHandler(doOpenClick);

      dlgOpen = new OpenFileDialog();
      dlgOpen.Filter = LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FILTER_OPEN);

      btnNew.Height = btnOK.Height;
      btnNew.Top = pnlButtons.Height - btnNew.Height - ppiFix(8);
      btnNew.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_NEW);
      __Global.PlaceControl(this.RightToLeft, btnOpen, btnNew, ppiFix(-8), ppiFix(80));
      btnNew.Anchor = anchorBottomTrailing;
      btnNew.Click += new EventHandler(doNewClick);

      btnHelp.TabIndex = 0;
      btnNew.TabIndex = 1;
      btnOpen.TabIndex = 2;
      btnSaveAs.TabIndex = 3;
      btnOK.TabIndex = 4;
      btnCancel.TabIndex = 5;

      // right panel
      pnlRight.RightToLeft = this.RightToLeft;
      pnlRight.Top = pnlTop.Height;
      pnlRight.Width = ppiFix(panelWidth);
      // In right-to-left layouts the right panel and its margin dock to the left instead.
      if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
        pnlRight.Dock = DockStyle.Left;
        pnlRight.Left = 0;
      }
      else {
        pnlRight.Dock = DockStyle.Right;
        pnlRight.Left = Width - pnlRight.Width;
      }
      pnlRight.Height = ClientRectangle.Height - pnlTop.Height - pnlButtons.Height;
      pnlRight.BorderStyle = BorderStyle.None;
      pnlRight.Controls.Add(pnlTools);
      pnlRight.Controls.Add(pnlRightMargin);
      pnlRight.Resize += new EventHandler(doRightPanelResize);

      pnlRightMargin.Width = ppiFix(panelWidth - toolsWidth);
      if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
        pnlRightMargin.Dock = DockStyle.Left;
      else
        pnlRightMargin.Dock = DockStyle.Right;
      pnlRightMargin.BorderStyle = BorderStyle.None;

      pnlTools.Dock = DockStyle.Fill;
      pnlTools.BorderStyle = BorderStyle.None;
      (pnlTools as T_PanelSelectorProjections).SelectPanel = null;
      (pnlTools as T_PanelSelectorProjections).ThumbPanel = null;
      pnlTools.Controls.Add(pnlInspector);
      pnlTools.Controls.Add(pnlPalette);
      pnlTools.Controls.Add(pnlStructure);

      if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes) {
        splitter.Dock = DockStyle.Left;
        splitter.Left = pnlRight.Width;
      }
      else {
        splitter.Dock = DockStyle.Right;
        splitter.Left = 0;
      }
      // The splitter cannot make the right panel narrower than 195 units.
      splitter.MinSize = ppiFix(195);
      splitter.SplitterMoved += new SplitterEventHandler(doSplitterMoved);

      // structure
      pnlStructure.Height = ppiFix(148);
      pnlStructure.Dock = DockStyle.Top;
      pnlStructure.MinimumSize = new Size(0, ppiFix(100));
      pnlStructure.BorderStyle = BorderStyle.None;
      pnlStructure.Controls.Add(tvStructure);
      pnlStructure.Controls.Add(pnlStructureHeader);

      pnlStructureHeader.Size = new Size(ppiFix(toolsWidth), ppiFix(18));
      pnlStructureHeader.Dock = DockStyle.Top;
      pnlStructureHeader.BorderStyle = BorderStyle.None;
      pnlStructureHeader.Controls.Add(lblStructure);

      lblStructure.RightToLeft = this.RightToLeft;
      lblStructure.Top = ppiFix(3);
      lblStructure.Size = lblStructure.PreferredSize;
      __Global.PlaceControl(this.RightToLeft, null, lblStructure, 0, ppiFix(toolsWidth));
      lblStructure.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_STRUCTURE);

      tvStructure.Dock = DockStyle.Fill;
      if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
        tvStructure.RightToLeftLayout = true;
      else
        tvStructure.RightToLeftLayout = false;
      tvStructure.ImageList = imlIcons;
      tvStructure.ShowPlusMinus = false;
      tvStructure.HideSelection = false;
      tvStructure.AfterSelect += new TreeViewEventHandler(doStructureAfterSelect);

      // object inspector
      pnlInspector.Top = ppiFix(148);
      pnlInspector.Height = ppiFix(335);
      pnlInspector.Dock = DockStyle.Fill;
      pnlInspector.BorderStyle = BorderStyle.None;
      pnlInspector.Controls.Add(inspector);
      pnlInspector.Controls.Add(pnlInspectorHeader);

      pnlInspectorHeader.Top = 0;
      pnlInspectorHeader.Size = new Size(ppiFix(toolsWidth), ppiFix(73));
      pnlInspectorHeader.Dock = DockStyle.Top;
      pnlInspectorHeader.BorderStyle = BorderStyle.None;
      pnlInspectorHeader.Controls.Add(cmbSnap);
      pnlInspectorHeader.Controls.Add(lblSnap);
      pnlInspectorHeader.Controls.Add(cmbElements);
      pnlInspectorHeader.Controls.Add(lblInspector);

      lblInspector.Top = ppiFix(6);
      lblInspector.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_OBJECTINSPECTOR);
      lblInspector.Size = lblInspector.PreferredSize;
      __Global.PlaceControl(this.RightToLeft, null, lblInspector, 0, ppiFix(toolsWidth));

      snapWidth = ppiFix(90);
      lblSnap.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_OBJECTINSPECTOR_SNAP);
      lblSnap.Size = lblSnap.PreferredSize;
      __Global.PlaceControl(this.RightToLeft, null, lblSnap, 0, snapWidth);

      cmbSnap.Top = ppiFix(22);
      __Global.PlaceControl(this.RightToLeft, null, cmbSnap, snapWidth, ppiFix(toolsWidth) - snapWidth - 1);
      lblSnap.Top = cmbSnap.Top + (cmbSnap.Height - lblSnap.Height) / 2;
      // The snap list is filled before the handlers are attached, so filling does not run
      // doSnapChange.
      cmbSnap.FillSnap();
      cmbSnap.SelectedIndexChanged += new EventHandler(doSnapChange);
      cmbSnap.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doSnapCustom);

      cmbElements.Top = ppiFix(49);
      __Global.PlaceControl(this.RightToLeft, null, cmbElements, 0, ppiFix(toolsWidth));
      cmbElements.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbElements.TabStop = false;
      cmbElements.SelectedIndexChanged += new EventHandler(doElementChange);

      inspector.Top = ppiFix(73);
      inspector.Dock = DockStyle.Fill;
      inspector.BorderStyle = BorderStyle.None;
      // All inspector events are routed to the doInspector handlers, which act on the element
      // selected in cmbElements.
      inspector.InitEvent += new T_ElementEvent(doInspectorInit);
      inspector.ChangeEvent += new EventHandler(doInspectorChange);
      inspector.ClickEvent += new EventHandler(doInspectorClick);
      inspector.KeyPressEvent += new KeyPressEventHandler(doInspectorKeyPress);
      inspector.EnterEvent += new EventHandler(doInspectorEnter);
      inspector.ExitEvent += new EventHandler(doInspectorExit);
      inspector.CustomEvent += new DRAROVEL_ComboBoxHelperCustomEvent(doInspectorCustom);
      inspector.TabStop = false;

      // tool palette
      pnlPalette.Top = ppiFix(505);
      pnlPalette.Height = ppiFix(217);
      pnlPalette.Dock = DockStyle.Bottom;
      pnlPalette.BorderStyle = BorderStyle.None;
      pnlPalette.Controls.Add(tvPalette);
      pnlPalette.Controls.Add(pnlPaletteHeader);
      pnlPalette.Controls.Add(pnlPaletteFooter);

      pnlPaletteHeader.Size = new Size(ppiFix(toolsWidth), ppiFix(22));
      pnlPaletteHeader.Dock = DockStyle.Top;
      pnlPaletteHeader.BorderStyle = BorderStyle.None;
      pnlPaletteHeader.Controls.Add(lblPalette);

      lblPalette.Top = ppiFix(6);
      __Global.PlaceControl(this.RightToLeft, null, lblPalette, 0, ppiFix(toolsWidth));
      lblPalette.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE);

      pnlPaletteFooter.Height = ppiFix(4);
      pnlPaletteFooter.Dock = DockStyle.Bottom;
      pnlPaletteFooter.BorderStyle = BorderStyle.None;

      tvPalette.Top = ppiFix(22);
      tvPalette.Dock = DockStyle.Fill;
      if (this.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
        tvPalette.RightToLeftLayout = true;
      else
        tvPalette.RightToLeftLayout = false;
      tvPalette.ImageList = imlIcons;
      tvPalette.ShowPlusMinus = false;
      tvPalette.ShowRootLines = false;
      tvPalette.ShowLines = false;
      tvPalette.HideSelection = false;
      tvPalette.FullRowSelect = true;
      tvPalette.Scrollable = false;
      tvPalette.Scrollable = true;
      tvPalette.BeginUpdate();
      // Palette nodes use image indexes 5 to 11, matching the element icons in setNodeImage.
      TreeNode node = tvPalette.Nodes.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_MAP));
      node.ImageIndex = 5;
      node.SelectedImageIndex = 5;
      node = tvPalette.Nodes.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_LEGEND));
      node.ImageIndex = 6;
      node.SelectedImageIndex = 6;
      node = tvPalette.Nodes.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_SCALE));
      node.ImageIndex = 7;
      node.SelectedImageIndex = 7;
      node = tvPalette.Nodes.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_NORTHARROW));
      node.ImageIndex = 8;
      node.SelectedImageIndex = 8;
      node = tvPalette.Nodes.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_BOX));
      node.ImageIndex = 9;
      node.SelectedImageIndex = 9;
      node = tvPalette.Nodes.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_TEXT));
      node.ImageIndex = 10;
      node.SelectedImageIndex = 10;
      node = tvPalette.Nodes.Add(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_TOOLPALETTE_GRAPHIC));
      node.ImageIndex = 11;
      node.SelectedImageIndex = 11;
      tvPalette.EndUpdate();
      tvPalette.MouseDown += new MouseEventHandler(doPaletteMouseDown);

      // pages
      pnlPages.Dock = DockStyle.Fill;
      pnlPages.BorderStyle = BorderStyle.None;
      pnlPages.Controls.Add(pageControl);

      pageControl.Dock = DockStyle.Fill;
      pageControl.Name = "pageControl";
      pageControl.Alignment = TabAlignment.Bottom;
      pageControl.Controls.Add(tabModel);
      pageControl.Controls.Add(tabPreview);
      pageControl.SelectedIndex = 0;
      // A one-pixel tab height with fixed sizing keeps the tab headers out of sight.
      pageControl.ItemSize = new Size(0, 1);
      pageControl.SizeMode = TabSizeMode.Fixed;
      // The page control is shared through Settings.Utils.
      __Global.Settings.Utils = pageControl;

      tabModel.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_MODEL);
      tabModel.Controls.Add(ctlTemplate);

      ctlTemplate.Dock = DockStyle.Fill;
      ctlTemplate.CreateShapeEvent += new EventHandler(doCreateShape);
      ctlTemplate.AddShapeEvent += new EventHandler(doAddShape);
      ctlTemplate.CancelShapeEvent += new EventHandler(doCancelShape);

      tabPreview.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_PREVIEW);
      tabPreview.Controls.Add(ctlPreview);
      ctlPreview.Dock = DockStyle.Fill;

      tabPreview.ResumeLayout(false);
      tabModel.ResumeLayout(false);
      pageControl.ResumeLayout(false);
      pnlPages.ResumeLayout(false);
      pnlPaletteHeader.ResumeLayout(false);
      pnlPalette.ResumeLayout(false);
      inspector.ResumeLayout(false);
      pnlInspectorHeader.ResumeLayout(false);
      pnlInspector.ResumeLayout(false);
      pnlStructureHeader.ResumeLayout(false);
      pnlStructure.ResumeLayout(false);
      pnlTools.ResumeLayout(false);
      pnlRight.ResumeLayout(false);
      pnlButtons.ResumeLayout(false);
      pnlTop.ResumeLayout(false);
      ResumeLayout(false);

      // Both timers start disabled; initTemplate enables tmrInit and pageChanged enables
      // tmrResize.
      tmrInit = new System.Windows.Forms.Timer();
      tmrInit.Interval = 1;
      tmrInit.Tick += new EventHandler(doInitTimer);
      tmrInit.Enabled = false;

      tmrResize = new System.Windows.Forms.Timer();
      tmrResize.Interval = 1;
      tmrResize.Tick += new EventHandler(doResizeTimer);
      tmrResize.Enabled = false;

      (pnlTools as T_PanelSelectorProjections).SelectPanel = pnlStructure;
      (pnlTools as T_PanelSelectorProjections).ThumbPanel = pnlPalette;

      // The pages area may not be narrower than the top bar's controls and gaps, so those controls
      // keep their room; doRightPanelResize turns this into the form's minimum width.
      pnlPages.MinimumSize = new Size(ppiFix(8) + cmbPrinters.Width + ppiFix(15) + chkLandscape.Width + ppiFix(10) + chkWireframe.Width + ppiFix(10) + btnPreview.Width + ppiFix(10), 0);
      doRightPanelResize(this, new EventArgs());
      ActiveControl = btnOK;
    }

    /// <summary>
    /// Arrow keys move the focused item only while pageControl is the active control, which
    /// doElementClick and doCancelShape arrange. Delete removes the selected element unless an
    /// inspector editor is active, so Delete inside a text box still edits text.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs _e)
    {
      switch (_e.KeyCode) {
        case Keys.Left:
          if (ActiveControl == pageControl)
            ctlTemplate.MoveFocusElementLeft();
          break;
        case Keys.Right:
          if (ActiveControl == pageControl)
            ctlTemplate.MoveFocusElementRight();
          break;
        case Keys.Up:
          if (ActiveControl == pageControl)
            ctlTemplate.MoveFocusElementUp();
          break;
        case Keys.Down:
          if (ActiveControl == pageControl)
            ctlTemplate.MoveFocusElementDown();
          break;
        case Keys.Delete:
          if (!inspector.HasActiveControl(ActiveControl))
            doDeleteClick(null, new EventArgs());
          break;
      }
    }

    public DRAROVEL_ControlPrintTemplateDesignerForm() : this(true)
    {
    }

    /// <summary>
    /// The snap setting is shared, so each new designer first replaces DTSI with a fresh default
    /// and sets it to "2mm"; ExecuteDesigner later sets the snap passed to it.
    /// </summary>
    public DRAROVEL_ControlPrintTemplateDesignerForm(bool _sizeable) : base(_sizeable)
    {
      viewersReady = false;
      Icon = LorlaRel.RTL.__Global.GetApplicationIcon();
      viewers = null;
      __Global.Settings.DTSI = DRAROVEL_PrintLayoutSnap.CreateDefault();
      Snap = "2mm";
    }

    /// <summary>
    /// The image lists and custom printer settings are freed before the base form is disposed.
    /// </summary>
    protected override void Dispose(bool _disposing)
    {
      object obj = imlSource;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      imlSource = (ImageList)obj;
      obj = imlIcons;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      imlIcons = (ImageList)obj;
      obj = customPrinterSettings;
      LorlaRel.RTL.__Global.FreeObject(ref obj);
      customPrinterSettings = (DRAROVEL_CustomPrinterSettings)obj;
      base.Dispose(_disposing);
    }

    /// <summary>
    /// Lock and Unlock must be paired; Unlock resumes layout and forces a pass so changes made
    /// while locked appear.
    /// </summary>
    public void Lock()
    {
      SuspendLayout();
      lockWindow();
    }

    public void Unlock()
    {
      unlockWindow();
      ResumeLayout(false);
      PerformLayout();
    }

    public DialogResult Execute(DRAROVEL_TemplatePrint _template, string _workingFolder)
    {
      // An empty custom page resolves to "A4".
      return Execute(_template, _workingFolder, "");
    }

    /// <summary>
    /// resolveCustomPage fills the printer combo and may set customPrinterSettings and the
    /// orientation, setPrinter needs both, and initTemplate lays out elements with the printer
    /// geometry, so this order is required. After the dialog closes a Cancel result is replaced by
    /// saveResult, and with OK the caller's template receives the saved path. freeResources runs
    /// however the dialog ends.
    /// </summary>
    public DialogResult Execute(DRAROVEL_TemplatePrint _template, string _workingFolder, string _customPage)
    {
      string page = resolveCustomPage(_customPage);
      setPrinter(page, false);
      initTemplate(_template, _workingFolder);
      DialogResult result;
      try {
        // The help button shows only when a help handler is set.
        btnHelp.Visible = helpEvent != null;
        LorlaRel.RTL.__Global.GisScaleImageList(imlSource, imlIcons, ppiFix(96), 96);
        saveResult = DialogResult.Cancel;
        result = ShowDialog();
        if (result == DialogResult.Cancel)
          result = saveResult;
        if (result == DialogResult.OK && !LorlaRel.RTL.__Global.IsStringEmpty(workTemplate.TemplatePath))
          _template.TemplatePath = workTemplate.TemplatePath;
      } finally {
        freeResources();
      }
      return result;
    }

    /// <summary>
    ///   Creates an instance of DRAROVEL_ControlPrintTemplateDesignerForm and executes it.
    /// </summary>
    public static DialogResult ShowPrintTemplateDesigner(DRAROVEL_TemplatePrint _template, string _workingFolder)
    {
      // The call goes through the metaclass: ExecuteDesigner calls the virtual
      // ShowPrintTemplateDesigner with empty custom page and snap, which calls the five-argument
      // ExecuteDesigner that creates the form.
      return ExecuteDesigner(MetaClass.Instance, _template, _workingFolder);
    }

    /// <summary>
    ///   Creates an instance of DRAROVEL_ControlPrintTemplateDesignerForm and executes it.
    /// </summary>
    public static DialogResult ShowPrintTemplateDesigner(DRAROVEL_TemplatePrint _template, string _workingFolder, string _customPage)
    {
      return ExecuteDesigner(MetaClass.Instance, _template, _workingFolder, _customPage);
    }

    /// <summary>
    ///   Creates an instance of DRAROVEL_ControlPrintTemplateDesignerForm and executes it.
    /// </summary>
    public static DialogResult ShowPrintTemplateDesigner(DRAROVEL_TemplatePrint _template, string _workingFolder, string _customPage, string _snap)
    {
      return ExecuteDesigner(MetaClass.Instance, _template, _workingFolder, _customPage, _snap);
    }

    public string Snap {
      get { return fget_Snap(); }
      set { fset_Snap(value); }
    }

    /// <summary>
    ///   returns the class type of underlying 'non-instance' state object
    /// </summary>
    /// <returns>
    ///   class type that this object represents
    /// </returns>
    public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
    {
      // Returns the single shared metaclass instance.
      return MetaClass.Instance;
    }

    public static DialogResult ExecuteDesigner(MetaClass _meta, DRAROVEL_TemplatePrint _template, string _workingFolder)
    {
      return _meta.ShowPrintTemplateDesigner(_template, _workingFolder, "", "");
    }

    public static DialogResult ExecuteDesigner(MetaClass _meta, DRAROVEL_TemplatePrint _template, string _workingFolder, string _customPage)
    {
      return _meta.ShowPrintTemplateDesigner(_template, _workingFolder, _customPage, "");
    }

    /// <summary>
    /// Creates the form directly with a sizeable frame whatever metaclass is passed, applies the
    /// snap before Execute and frees the form in finally.
    /// </summary>
    public static DialogResult ExecuteDesigner(MetaClass _meta, DRAROVEL_TemplatePrint _template, string _workingFolder, string _customPage, string _snap)
    {
      DRAROVEL_ControlPrintTemplateDesignerForm frm = new DRAROVEL_ControlPrintTemplateDesignerForm(true);
      try {
        frm.Snap = _snap;
        return frm.Execute(_template, _workingFolder, _customPage);
      } finally {
        object obj = frm;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    /// <summary>
    /// Reads a legend element's settings in two layers: first from the template legend at the
    /// element's Index, WinForms or WPF, then each value goes through the matching Param helper
    /// with the element's string field and the current value as fallback. The string fields
    /// therefore take precedence over the control when they are set.
    /// </summary>
    internal static void readLegendSettings(ref ElementContext _ctx)
    {
      int idx = _ctx._element.Index;
      DRAROVEL_PrintLayoutLegend element = _ctx._element as DRAROVEL_PrintLayoutLegend;
      DRAROVEL_TemplatePrint tpl = _ctx.form.workTemplate;
      if (tpl.get_GIS_Legend(idx) != null) {
        if (tpl.get_GIS_Legend(idx) is DRAROVEL_ControlLegend) {
          DRAROVEL_ControlLegend legend = tpl.get_GIS_Legend(idx) as DRAROVEL_ControlLegend;
          element.CompactView = legend.CompactView;
          element.DrawIconStyle = legend.DrawIconStyle;
          element.ReverseOrder = legend.ReverseOrder;
          element.Font = legend.Font.Name;
          element.FontSize = (int)LorlaRel.RTL.__Global.RoundS(legend.Font.Size);
          element.FontColor = LorlaRel.RTL.__Global.GISColor(legend.ForeColor);
        }
        if (tpl.get_GIS_Legend(idx) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend) {
          LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend legend = tpl.get_GIS_Legend(idx) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend;
          element.CompactView = legend.CompactView;
          element.DrawIconStyle = legend.DrawIconStyle;
          element.ReverseOrder = legend.ReverseOrder;
          element.Font = legend.FontFamily.Source;
          element.FontSize = (int)LorlaRel.RTL.__Global.RoundS(legend.FontSize);
          element.FontColor = LorlaRel.RTL.__Global.GISColor(legend.Foreground.Color);
        }
      }
      element.CompactView = LorlaRel.RENNORIX.__Global.ParamBoolean(element.CompactViewStr, element.CompactView);
      element.DrawIconStyle = LorlaRel.RENNORIX.__Global.ParamLegendIconStyle(element.DrawIconStyleStr, element.DrawIconStyle);
      element.ReverseOrder = LorlaRel.RENNORIX.__Global.ParamBoolean(element.ReverseOrderStr, element.ReverseOrder);
      element.Font = LorlaRel.RENNORIX.__Global.ParamString(element.FontStr, element.Font);
      element.FontSize = LorlaRel.RENNORIX.__Global.ParamInteger(element.FontSizeStr, element.FontSize);
      element.FontColor = LorlaRel.RENNORIX.__Global.ParamColor(element.FontColorStr, element.FontColor);
    }

    /// <summary>
    /// Same two-layer read for scales: divider count and colors, font, size and color.
    /// </summary>
    internal static void readScaleSettings(ref ElementContext _ctx)
    {
      int idx = _ctx._element.Index;
      DRAROVEL_PrintLayoutScale element = _ctx._element as DRAROVEL_PrintLayoutScale;
      DRAROVEL_TemplatePrint tpl = _ctx.form.workTemplate;
      if (tpl.get_GIS_Scale(idx) != null) {
        if (tpl.get_GIS_Scale(idx) is DRAROVEL_ControlScale) {
          DRAROVEL_ControlScale scale = tpl.get_GIS_Scale(idx) as DRAROVEL_ControlScale;
          element.Dividers = scale.Dividers;
          element.DividerColor1 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor1);
          element.DividerColor2 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor2);
          element.Font = scale.Font.Name;
          element.FontSize = (int)LorlaRel.RTL.__Global.RoundS(scale.Font.Size);
          element.FontColor = LorlaRel.RTL.__Global.GISColor(scale.ForeColor);
        }
        if (tpl.get_GIS_Scale(idx) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale) {
          LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale scale = tpl.get_GIS_Scale(idx) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlScale;
          element.Dividers = scale.Dividers;
          element.DividerColor1 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor1.Color);
          element.DividerColor2 = LorlaRel.RTL.__Global.GISColor(scale.DividerColor2.Color);
          element.Font = scale.FontFamily.Source;
          element.FontSize = (int)LorlaRel.RTL.__Global.RoundS(scale.FontSize);
          element.FontColor = LorlaRel.RTL.__Global.GISColor(scale.Foreground.Color);
        }
      }
      element.Dividers = LorlaRel.RENNORIX.__Global.ParamInteger(element.DividersStr, element.Dividers);
      element.DividerColor1 = LorlaRel.RENNORIX.__Global.ParamColor(element.DividerColor1Str, element.DividerColor1);
      element.DividerColor2 = LorlaRel.RENNORIX.__Global.ParamColor(element.DividerColor2Str, element.DividerColor2);
      element.Font = LorlaRel.RENNORIX.__Global.ParamString(element.FontStr, element.Font);
      element.FontSize = LorlaRel.RENNORIX.__Global.ParamInteger(element.FontSizeStr, element.FontSize);
      element.FontColor = LorlaRel.RENNORIX.__Global.ParamColor(element.FontColorStr, element.FontColor);
    }

    /// <summary>
    /// Same two-layer read for north arrows, including style and image path.
    /// </summary>
    internal static void readNorthArrowSettings(ref ElementContext _ctx)
    {
      int idx = _ctx._element.Index;
      DRAROVEL_PrintLayoutNorthArrow element = _ctx._element as DRAROVEL_PrintLayoutNorthArrow;
      DRAROVEL_TemplatePrint tpl = _ctx.form.workTemplate;
      if (tpl.get_GIS_NorthArrow(idx) != null) {
        if (tpl.get_GIS_NorthArrow(idx) is DRAROVEL_ControlNorthArrow) {
          DRAROVEL_ControlNorthArrow arrow = tpl.get_GIS_NorthArrow(idx) as DRAROVEL_ControlNorthArrow;
          element.Color1 = LorlaRel.RTL.__Global.GISColor(arrow.Color1);
          element.Color2 = LorlaRel.RTL.__Global.GISColor(arrow.Color2);
          element.Style = arrow.Style;
          element.Path = arrow.Path;
        }
        if (tpl.get_GIS_NorthArrow(idx) is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow) {
          LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow arrow = tpl.get_GIS_NorthArrow(idx) as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlNorthArrow;
          element.Color1 = LorlaRel.RTL.__Global.GISColor(arrow.Color1.Color);
          element.Color2 = LorlaRel.RTL.__Global.GISColor(arrow.Color2.Color);
          element.Style = arrow.SymbolStyle;
          element.Path = arrow.Path;
        }
      }
      element.Color1 = LorlaRel.RENNORIX.__Global.ParamColor(element.Color1Str, element.Color1);
      element.Color2 = LorlaRel.RENNORIX.__Global.ParamColor(element.Color2Str, element.Color2);
      element.Style = LorlaRel.RENNORIX.__Global.ParamNorthArrowStyle(element.StyleStr, element.Style);
      element.Path = LorlaRel.RENNORIX.__Global.ParamString(element.PathStr, element.Path);
    }

    /// <summary>
    /// Renders a template graphic or a symbol into a transparent bitmap the size of the item
    /// rectangle at printer PPI, then stretches it onto the canvas. SharpDX is tried first and GDI+
    /// is used when its construction throws. Renderer, viewer and context are released in finally
    /// blocks. Nearest-neighbour interpolation and a half pixel offset are set only for the final
    /// copy and restored afterwards.
    /// </summary>
    internal static void drawWithRenderer(ref GraphicDrawContext _ctx)
    {
      DRAROVEL_RendererContext context = new DRAROVEL_RendererContext();
      DRAROVEL_RendererAbstract renderer = null;
      object obj;
      try {
        DRAROVEL_ViewerBmp viewer = new DRAROVEL_ViewerBmp();
        try {
          renderer = new LorlaRel.RENNORIX.SharpDX.DRAROVEL_RendererSharpDX();
        } catch (Exception) {
        }
        if (renderer == null)
          renderer = new LorlaRel.RENNORIX.GdiPlus.DRAROVEL_RendererGdiPlus();
        int width = _ctx._e.Rectangle.Width;
        int height = _ctx._e.Rectangle.Height;
        Bitmap bmp = new Bitmap(width, height);
        bmp.SetResolution(_ctx.form.currentPrinter.PPI, _ctx.form.currentPrinter.PPI);
        Graphics gr = Graphics.FromImage(bmp);
        gr.Clear(Color.Transparent);
        gr.Dispose();
        context.AssignBaseMap(bmp, true);
        renderer.CreateContext(viewer as IGIS_ViewerParent, viewer as IGIS_Viewer, context, LorlaRel.RTL.__Global.Point(0, 0), width, height, _ctx.form.currentPrinter.PPI, 100);
        try {
          renderer.PrepareDraw();
          if (_ctx.graphic != null) {
            _ctx._e.Drawn = _ctx.graphic.Draw(renderer, LorlaRel.RTL.__Global.Rect(0, 0, width, height));
          }
          else if (_ctx.sym != null) {
            // A symbol with zero width or height draws nothing; the return still runs the finally
            // blocks, and Drawn stays false.
            if (_ctx.sym.Width == 0 || _ctx.sym.Height == 0)
              return;
            // The symbol is fitted into the rectangle: ratio is the smaller of width/symbol width
            // and height/symbol height, and the larger scaled side is passed negated as size.
            // Example: a 200 x 100 rectangle and a 50 x 40 symbol give ratio min(4, 2.5) = 2.5,
            // sides 125 and 100, size -125, drawn at the centre.
            double ratio = LorlaRel.RTL.__Global.Min((double)width / _ctx.sym.Width, (double)height / _ctx.sym.Height);
            _ctx.sym.Prepare(viewer as IGIS_Viewer,
                             (int)(-LorlaRel.RTL.__Global.Max(LorlaRel.RTL.__Global.RoundS(_ctx.sym.Width * ratio), LorlaRel.RTL.__Global.RoundS(_ctx.sym.Height * ratio))),
                             DRAROVEL_Color.Black, DRAROVEL_Color.Black, 0d, 0, DRAROVEL_LabelPosition.MiddleCenter, true, renderer);
            _ctx.sym.Draw(width / 2, height / 2);
            _ctx.sym.Unprepare();
            _ctx._e.Drawn = true;
          }
        } finally {
          renderer.AfterDraw();
          renderer.ReleaseContext();
          obj = renderer;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          obj = viewer;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
        }
        // Only a bitmap that was actually drawn is copied to the canvas.
        if (_ctx._e.Drawn) {
          InterpolationMode interpolation = _ctx._e.Canvas.InterpolationMode;
          _ctx._e.Canvas.InterpolationMode = InterpolationMode.NearestNeighbor;
          PixelOffsetMode pixelOffset = _ctx._e.Canvas.PixelOffsetMode;
          _ctx._e.Canvas.PixelOffsetMode = PixelOffsetMode.Half;
          try {
            _ctx._e.Canvas.DrawImage(bmp, _ctx._e.Rectangle);
          } finally {
            _ctx._e.Canvas.PixelOffsetMode = pixelOffset;
            _ctx._e.Canvas.InterpolationMode = interpolation;
          }
        }
      } finally {
        obj = context;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    /// <summary>
    /// The icon is drawn scaled into the item rectangle and freed afterwards.
    /// </summary>
    internal static void drawIcon(ref GraphicDrawContext _ctx)
    {
      System.Drawing.Icon icon = new System.Drawing.Icon(_ctx.path);
      try {
        _ctx._e.Canvas.DrawIcon(icon, _ctx._e.Rectangle);
      } finally {
        object obj = icon;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    /// <summary>
    /// Metafiles are stretched into the rectangle with the same interpolation settings as
    /// drawWithRenderer, restored afterwards.
    /// </summary>
    internal static void drawMetafile(ref GraphicDrawContext _ctx)
    {
      Image img = new System.Drawing.Imaging.Metafile(_ctx.path);
      try {
        InterpolationMode interpolation = _ctx._e.Canvas.InterpolationMode;
        _ctx._e.Canvas.InterpolationMode = InterpolationMode.NearestNeighbor;
        PixelOffsetMode pixelOffset = _ctx._e.Canvas.PixelOffsetMode;
        _ctx._e.Canvas.PixelOffsetMode = PixelOffsetMode.Half;
        try {
          _ctx._e.Canvas.DrawImage(img, _ctx._e.Rectangle);
        } finally {
          _ctx._e.Canvas.PixelOffsetMode = pixelOffset;
          _ctx._e.Canvas.InterpolationMode = interpolation;
        }
      } finally {
        object obj = img;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    /// <summary>
    /// Icon indexes follow imlSource's order; the selected image gets the same index so the icon
    /// does not change on selection.
    /// </summary>
    internal static void setNodeImage(TreeNode _node, DRAROVEL_PrintLayoutElement _element)
    {
      switch (_element.ElementType) {
        case DRAROVEL_PrintLayoutElementType.Map:
          _node.ImageIndex = 5;
          break;
        case DRAROVEL_PrintLayoutElementType.Legend:
          _node.ImageIndex = 6;
          break;
        case DRAROVEL_PrintLayoutElementType.Scale:
          _node.ImageIndex = 7;
          break;
        case DRAROVEL_PrintLayoutElementType.NorthArrow:
          _node.ImageIndex = 8;
          break;
        case DRAROVEL_PrintLayoutElementType.Box:
          _node.ImageIndex = 9;
          break;
        case DRAROVEL_PrintLayoutElementType.Text:
          _node.ImageIndex = 10;
          break;
        case DRAROVEL_PrintLayoutElementType.Graphic:
          _node.ImageIndex = 11;
          break;
      }
      _node.SelectedImageIndex = _node.ImageIndex;
    }

    /// <summary>
    /// Exports the live viewer into a new bitmap layer. The layer extent is the requested one
    /// widened by half its size on each side, so 0..100 becomes -50..150, and the pixel sizes grow
    /// by the same ratio. Only the smaller pixel size is passed; the larger becomes 0. Example: 800
    /// x 600 scales to 1600 x 1200, and since 1600 is not below 1200 the width becomes 0. The
    /// export covers the unwidened extent at the given PPI and reports progress to doBusy.
    /// </summary>
    internal static void buildLayer(ref LayerBuildContext _ctx, IGIS_Viewer _viewer, DRAROVEL_Extent _extent, int _width, int _height, int _ppi)
    {
      _ctx.lp = new DRAROVEL_LayerBMP();
      DRAROVEL_LayerPixelSubFormat subFormat = new DRAROVEL_LayerPixelSubFormat(DRAROVEL_PixelFormat.RGB, false, DRAROVEL_PixelSubFormat.None, DRAROVEL_CompressionType.None, 100);
      double dx = _extent.XMax - _extent.XMin;
      double dy = _extent.YMax - _extent.YMin;
      DRAROVEL_Extent ext = new DRAROVEL_Extent();
      ext.XMin = _extent.XMin - dx / 2d;
      ext.XMax = _extent.XMax + dx / 2d;
      ext.YMin = _extent.YMin - dy / 2d;
      ext.YMax = _extent.YMax + dy / 2d;
      int width = (int)LorlaRel.RTL.__Global.RoundS(_width * LorlaRel.RTL.__Global.Abs(ext.XMax - ext.XMin) / LorlaRel.RTL.__Global.Abs(dx));
      int height = (int)LorlaRel.RTL.__Global.RoundS(_height * LorlaRel.RTL.__Global.Abs(ext.YMax - ext.YMin) / LorlaRel.RTL.__Global.Abs(dy));
      if (width < height)
        height = 0;
      else
        width = 0;
      _ctx.lp.Build(_ctx.lp.Path, false, _viewer.CS, ext, width, height, subFormat);
      DRAROVEL_PixelExportManager exporter = null;
      try {
        exporter = new DRAROVEL_PixelExportManager(_ctx.lp);
        exporter.BusyEvent += new DRAROVEL_BusyEvent(_ctx.form.doBusy);
        DRAROVEL_ViewerBmp viewer = new DRAROVEL_ViewerBmp();
        // The temporary target viewer draws the base map only.
        viewer.DrawBasemapOnly = true;
        exporter.ExportFrom(_viewer, viewer as IGIS_ViewerBmp, _extent, _ppi);
        object obj = viewer;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      } finally {
        object obj = exporter;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
      }
    }

    /// <summary>
    ///   Special purpose metaclass for dealing with non-instance state.
    /// </summary>
    public class MetaClass : DRAROVEL_ModalForm.MetaClass
    {
      /// <summary>
      /// The single instance is created by the static constructor and used by the static entry
      /// points.
      /// </summary>
      public static readonly MetaClass Instance;

      protected internal MetaClass()
      {
      }

      static MetaClass()
      {
        Instance = new MetaClass();
      }

      public override Type ActualType()
      {
        return typeof(DRAROVEL_ControlPrintTemplateDesignerForm);
      }

      /// <summary>
      /// Both overloads create the form directly; the parameterless one gives a sizeable frame.
      /// </summary>
      public override object @new()
      {
        return new DRAROVEL_ControlPrintTemplateDesignerForm();
      }

      public override object @new(bool _sizeable)
      {
        return new DRAROVEL_ControlPrintTemplateDesignerForm(_sizeable);
      }

      /// <summary>
      /// Each virtual entry point forwards to the static ExecuteDesigner with this metaclass, and
      /// shorter argument lists are filled with empty strings on the way.
      /// </summary>
      public virtual DialogResult ShowPrintTemplateDesigner(DRAROVEL_TemplatePrint _template, string _workingFolder)
      {
        return ExecuteDesigner(this, _template, _workingFolder);
      }

      public virtual DialogResult ShowPrintTemplateDesigner(DRAROVEL_TemplatePrint _template, string _workingFolder, string _customPage)
      {
        return ExecuteDesigner(this, _template, _workingFolder, _customPage);
      }

      public virtual DialogResult ShowPrintTemplateDesigner(DRAROVEL_TemplatePrint _template, string _workingFolder, string _customPage, string _snap)
      {
        return ExecuteDesigner(this, _template, _workingFolder, _customPage, _snap);
      }
    }

    /// <summary>
    /// Carries the dialog and the result between doSnapCustom and the dialog's callback; val stays
    /// empty unless the dialog ends with OK, and then holds "SIZE:", the factor text, a space and
    /// the unit text.
    /// </summary>
    internal sealed class SnapSizeResult
    {
      public string val;
      public LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm dlg_size;

      public void doSizeResult(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result)
      {
        if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
          return;
        val = "SIZE:" + dlg_size.spnFactor.Text + " " + dlg_size.cmbUnits.Text;
      }
    }

    /// <summary>
    /// Callback state for doInspectorCustom; both callbacks write "ANGLE:" when the dialog is in
    /// rotation mode and "SIZE:" otherwise, followed by factor and unit, and only on OK.
    /// </summary>
    internal sealed class CustomSizeResult
    {
      public LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSizeForm dlg_size;
      public string val;

      public void doWidthResult(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result)
      {
        if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
          return;
        if (dlg_size.isRotation)
          val = "ANGLE:" + dlg_size.spnFactor.Text + " " + dlg_size.cmbUnits.Text;
        else
          val = "SIZE:" + dlg_size.spnFactor.Text + " " + dlg_size.cmbUnits.Text;
      }

      public void doFontSizeResult(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _modal_result)
      {
        if (_modal_result != LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.OK)
          return;
        if (dlg_size.isRotation)
          val = "ANGLE:" + dlg_size.spnFactor.Text + " " + dlg_size.cmbUnits.Text;
        else
          val = "SIZE:" + dlg_size.spnFactor.Text + " " + dlg_size.cmbUnits.Text;
      }
    }

    /// <summary>
    /// Passed by ref to buildLayer so the layer it assigns to lp is seen by prepareViewers; a
    /// by-value copy of the struct would lose it.
    /// </summary>
    internal struct LayerBuildContext
    {
      public DRAROVEL_LayerBMP lp;
      public DRAROVEL_ControlPrintTemplateDesignerForm form;
    }

    /// <summary>
    /// Carries the element and the form into the static settings readers.
    /// </summary>
    internal struct ElementContext
    {
      public DRAROVEL_PrintLayoutElement _element;
      public DRAROVEL_ControlPrintTemplateDesignerForm form;
    }

    /// <summary>
    /// Filled by doDrawGraphic and passed by ref to the static draw helpers: graphic is set for a
    /// template graphic, sym for a symbol file and path for any file-based graphic.
    /// </summary>
    internal struct GraphicDrawContext
    {
      public T_DrawGraphicEventArgs _e;
      public DRAROVEL_ControlPrintTemplateDesignerForm form;
      public DRAROVEL_TemplateGraphic graphic;
      public DRAROVEL_SymbolAbstract sym;
      public string path;
    }
  }
}
