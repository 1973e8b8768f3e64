/*
 * A dialog that edits one AADT record in one of two ways: by typing count, year and source by
 * hand, or by multiplying a selected ADT count by a factor that a database procedure returns for
 * the segment and date. The constructor stores the AADT object, Form_Shown fills the manual boxes
 * and binds the ADT list, and each change of grid row reruns PopulateCalculation. Save writes the
 * values into that same AADT object, persists it under _SegmentID except in multi-edit manual
 * saves, and closes with OK. Cancel closes without touching the object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road {
   /// <summary>
   /// Edit AADT information.
   /// </summary>
   public class AADTEditForm : RSLDCBaseForm {
      /// <summary>
      /// Set by ShowForMultiEdit after construction but before ShowDialog, so Form_Shown and
      /// Save_Manual see it; in that mode the predict tab is removed and nothing is saved to the
      /// database here.
      /// </summary>
      private bool _ForMultiEdit;
      /// <summary>
      /// The caller's object, edited in place; the caller reads the new values from it after an OK
      /// result.
      /// </summary>
      private AADT _AADT;
      /// <summary>
      /// Null when built through ShowForMultiEdit, which is why Form_Shown touches it only outside
      /// multi-edit.
      /// </summary>
      private BindingList<ADT> _ADTList;
      /// <summary>
      /// Passed to both the factor procedure and AADT.Save; stays 0 in multi-edit mode.
      /// </summary>
      private int _SegmentID;
      private const string ROAD_MODULE = "Road Module";

      /// <summary>
      /// Static function to show this form in ForMultiEdit mode.
      /// </summary>
      /// <param name="aadt"></param>
      /// <param name="parentForm"></param>
      /// <returns></returns>
      public static bool ShowForMultiEdit(AADT aadt, Form parentForm) {
         // The using block disposes the form once the modal dialog returns.
         using (AADTEditForm f = new AADTEditForm(aadt)) {
            // Must be set before ShowDialog, since Form_Shown reads it when the dialog first
            // appears.
            f._ForMultiEdit = true;
            return f.ShowDialog(parentForm) == DialogResult.OK;
         }
      }

      /// <summary>
      /// Constructor for when we know the segment for adding ADT points.
      /// </summary>
      /// <param name="aadt">AADT element.</param>
      /// <param name="adtList">List of ADT values for the 2 years for AADT calculation.</param>
      /// <param name="segmentID"></param>
      public AADTEditForm(AADT aadt, List<ADT> adtList, int segmentID)
         : this(aadt) {
         // The grid binds to this wrapper in Form_Shown, not here, so CurrentCellChanged does not
         // fire during construction.
         _ADTList = new BindingList<ADT>(adtList);
         // Without this the grid would add a column for every ADT property instead of only the
         // designer's Date, Count and Actual columns.
         _ADTGrid.AutoGenerateColumns = false;
         Utilities.SetDataGridViewDefaults(_ADTGrid);
         _SegmentID = segmentID;
      }

      #region Form functions

      /* Constructor
       *       (private, called only for 2 constructed versions above)
       * Set Form Icon/Images
       * Set AADT.
       */
      private AADTEditForm(AADT aadt) {
         // Must run first so the buttons exist before their images are set.
         InitializeComponent();

         _SaveButton.Image = Properties.Resources.apply;
         _CancelButton.Image = Shared.Properties.Resources.cancel;
         _VariationFactorsButton.Image = Properties.Resources.EditTableHS;
         _AADT = aadt;
      }

      /* _ADTGrid_CurrentCellChanged
       * Update Calculation
       */
      private void _ADTGrid_CurrentCellChanged(object sender, EventArgs e) {
         try {
            // CurrentRow is null when the bound list is empty or while binding resets, so no
            // calculation is attempted then.
            if (_ADTGrid.CurrentRow == null) return;
            PopulateCalculation();
         } catch (Exception ex) {
            CommonUtils.DisplayException(ex, this);
         }
      }

      /* Form_Shown
       * Add ADTs to grid and keep First ADT as current.
       * Populate the Manually Add Tab.
       * Select the Predict Tab if we have points to use.
       */
      private void Form_Shown(object sender, EventArgs e) {
         try {
            //Manual Edit Box (default to hard-coded textbox values in case all points are being removed)
            _ManualCountTextBox.Text = _AADT.Count.ToString();
            _ManualYearTextBox.Text = _AADT.Year.ToString();
            _ManualSourceTextBox.Text = _AADT.Source.ToString();

            // An empty source falls back to the module name, so the manual save never stores a
            // blank source.
            if (string.IsNullOrEmpty(_ManualSourceTextBox.Text))
            {
               _ManualSourceTextBox.Text = ROAD_MODULE;
            }
            if (_ForMultiEdit) {
               // Removing the tab also means SelectedTab is always the manual page, so
               // Save_Calculated cannot be reached in multi-edit mode.
               _TabControl.TabPages.Remove(_TabPagePredict);
            } else {
               _ADTGrid.DataSource = _ADTList;
               // Selecting the predict tab fires the grid's current-cell event, which fills the
               // calculation boxes.
               if (_ADTList.Count > 0) //pts to calculate?
               {
                  _TabControl.SelectTab("_TabPagePredict");
               }
            } //if multiedit/else
         } catch (Exception ex) {
            CommonUtils.DisplayException(ex, this);
         } //try/catch
      }

      /* _NumericTextBox_KeyPress
       * Allow only integers in these textboxes (crossplatform way, vs e.KeyChar.IsDigit)
       */
      private void _NumericTextBox_KeyPress(object sender, KeyPressEventArgs e) {
         // Marking the key handled drops it, so only digits and backspace can be typed into the
         // count, year and calculated AADT boxes.
         e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back;
      }

      /* _SaveButton_Click
       * For selected tab, save AADT values to our parameter
       * if no save, return DialogResult.Cancel and Close Form
       */
      private void _SaveButton_Click(object sender, EventArgs e) {
         // Parse errors in the save methods, such as a count too large for int, land in this catch
         // and are shown to the user with the dialog still open.
         try {
            if (_TabControl.SelectedTab == _TabPageManual) {
               // Manual Tab chosen; we dont need to update the grid
               Save_Manual();
            } else {
               Save_Calculated();
            }
         } catch (Exception ex) {
            CommonUtils.DisplayException(ex, this);
         }
      }

      private void _VariationFactorsButton_Click(object sender, EventArgs e) {
         try {
            // The factor editor opens on the set named by the last calculation, or "None" if none
            // has run; after OK the calculation reruns so the shown factor matches what the
            // procedure now returns.
            using (FactorForm f = new FactorForm(_ActiveFactorSet.Text)) {
               if (f.ShowDialog(this) == DialogResult.OK) {
                  PopulateCalculation();
               }
            }
         } catch (Exception ex) {
            CommonUtils.DisplayException(ex, this);
         }
      }
      #endregion Form functions

      #region Private Functions

      /* Save_Calculated
       * If no intersections, give message to user.
       * if calc < 1, give message to user.  Otherwise, set DialogResult=OK and Close Form
       */
      private void Save_Calculated() {
         if (_ADTGrid.CurrentRow == null) {
            MessageBox.Show(this, "No ADTs are available to do a calculation." + Environment.NewLine + "Add an ADT or use Manually Add AADT tab." , "Need an ADT for Calculation Method", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         // The calculated box is user-editable, so whatever number it holds is saved, not a fresh
         // product of count and factor.
         string countText = _CalculatedAADTBox.Text.ToSafeString();
         if (countText.IsNullOrEmpty() || int.Parse(countText) <= 0) {
            MessageBox.Show(this, "A valid AADT value is required.", "Save Calculated AADT", MessageBoxButtons.OK, MessageBoxIcon.Error);
            _CalculatedAADTBox.Focus();
            return;
         }

         _AADT.Source = _CalculatedSource.Text.ToString();
         _AADT.Count = int.Parse(countText);
         ADT a = _ADTGrid.CurrentRow.DataBoundItem as ADT;
         // The record's year comes from the selected ADT's date, not from the manual year box.
         _AADT.Year = short.Parse(a.Date.Year.ToString());

         // Path A - save immediately
         _AADT.Save(_SegmentID);

         DialogResult = DialogResult.OK;
         Close();
      }

      /* Save_Manual
       * Validate count/year
       * if calc < 1, give message to user.  Otherwise, set DialogResult=OK and Close Form
       */
      private void Save_Manual() {
         string countString = _ManualCountTextBox.Text.ToSafeString();
         string yearString = _ManualYearTextBox.Text.ToSafeString();
         // Zero and negative counts are rejected; the key filter already keeps minus signs out of
         // typed input.
         if (countString.IsNullOrEmpty() || int.Parse(countString) <= 0) {
            MessageBox.Show(this, "A valid AADT value is required.", "Save Manual AADT", MessageBoxButtons.OK, MessageBoxIcon.Error);
            _ManualCountTextBox.Focus();
            return;
         }

         // Years 1950 to 2050 inclusive pass, and any year in that range fits the short stored on
         // the record.
         if (yearString.IsNullOrEmpty() || int.Parse(yearString) < 1950 || int.Parse(yearString) > 2050) {
            MessageBox.Show(this, "A valid AADT Year is required.", "Save Manual AADT", MessageBoxButtons.OK, MessageBoxIcon.Error);
            _ManualYearTextBox.Focus();
            return;
         }

         // Update our parameter object
         _AADT.Count = int.Parse(countString);
         _AADT.Year = short.Parse(yearString);
         _AADT.Source = _ManualSourceTextBox.Text.ToString();

         // Path A - save immediately
         if (!_ForMultiEdit) {
            // In multi-edit mode only the in-memory object changes; the caller gets OK and handles
            // persistence.
            _AADT.Save(_SegmentID);
         }

         DialogResult = DialogResult.OK;
         Close();
      }

      #region PopulateCalculation
      /* PopulateCalculation
       * Retrieve database configuration
       * Get Date of selected Row, to find Variation Day/Month in ivf_date table.
       * Get Count of selected Row
       * Get ADT and Active Factor from database configuration
       *    (interp by date if cnt & fac on different days)
       * Set Active Factor Name, Set Count, Set Factor
       * Calculate (Calc=Factor*Cnt) and set calculation (Round. Calc=0.ToString("0"))
       */
      private void PopulateCalculation() {
         // The outputs are reset first so that a failed lookup or a missing row leaves "None" and
         // empty boxes rather than the previous row's result.
         _ActiveFactorSet.Text = "None";

         _CountBox.Text = "";
         _FactorBox.Text = "";
         _CalculatedAADTBox.Text = "";

         ADT a = null;
         if (_ADTGrid.CurrentRow != null) {
            a = _ADTGrid.CurrentRow.DataBoundItem as ADT;
         } else {
            // just a message yo
            MessageBox.Show(this, "An ADT is needed for this calculation.", "No ADT Selected", MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
         }
         if (a == null) return;
         DateTime dateTime = a.Date;

         int vDow = ((int)dateTime.DayOfWeek) + 1;  // variation table expects 1 (Sun) to 7 (Sat), -1 makes arrays work!
         _CountBox.Text = a.Count.ToString();

         DataTable adttable = null;
         // Only the first returned row is used, so the procedure must return at least one row or
         // the Rows[0] lookups below throw.
         adttable = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
            "ROAD_GetADTandActiveFactor", "@ID", _SegmentID, "@ADTdate", a.Date);

         _ActiveFactorSet.Text = adttable.Rows[0]["Name"].ToString();

         // Use date of ADT in table (might have used interpolation)
         DateTimeFormatInfo dfi = DateTimeFormatInfo.CurrentInfo;  // useful for day of week!
         // With a factor of 1.05 and a Tuesday count in an English culture, this shows "1.05
         // (Tue)".
         _FactorBox.Text = string.Format("{0} ({1})", adttable.Rows[0]["Factor"].ToString(), dfi.GetAbbreviatedDayName((DayOfWeek)(vDow - 1)));

         // The unboxing cast needs the Factor column to be decimal. For example, 1200 × 1.05 gives
         // 1260.00, which the "0" format shows as "1260".
         _CalculatedAADTBox.Text = ((decimal)a.Count * (decimal)adttable.Rows[0]["Factor"]).ToString("0");
         // As on the manual tab, an empty source from the procedure falls back to the module name.
         if (string.IsNullOrEmpty(adttable.Rows[0]["Source"].ToString()))
         {
            _CalculatedSource.Text = ROAD_MODULE;
         }
         else
            _CalculatedSource.Text = adttable.Rows[0]["Source"].ToString();
      }
      #endregion PopulateCalculation
      #endregion Private Functions

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_ADTGrid", Justification = "Windows Common Component")]
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region WinForms generated code

      private IContainer components;
      private TableLayoutPanel _TableLayoutPanelMain;
      private Button _SaveButton;
      private Button _CancelButton;
      private Panel _DividerPanel;
      private TabControl _TabControl;
      private TabPage _TabPageManual;
      private TabPage _TabPagePredict;
      private TableLayoutPanel _TableLayoutPanelManual;
      private Label _LabelCount;
      private Label _LabelYear;
      private TextBox _ManualCountTextBox;
      private TextBox _ManualYearTextBox;
      private TableLayoutPanel _TableLayoutPanelCalculate;
      private DataGridView _ADTGrid;
      private Label _LabelCnt;
      private Label _LabelFactor;
      private Label _LabelAADT;
      private TextBox _CountBox;
      private TextBox _FactorBox;
      private TextBox _CalculatedAADTBox;
      private Button _VariationFactorsButton;
      private DataGridViewTextBoxColumn Date;
      private DataGridViewTextBoxColumn Count;
      private DataGridViewCheckBoxColumn Actual;
      private Label labelSet;
      private TextBox _ActiveFactorSet;
      private TextBox _ManualSourceTextBox;
      private Label _LabelSrc;
      private TextBox _CalculatedSource;
      private Label _LabelCalcSrc;

      /// <summary>
      /// The Save button has no DialogResult, so the dialog stays open until a save method sets OK.
      /// The Cancel button, which is also the form's CancelButton and so answers Escape, closes it
      /// with Cancel.
      /// </summary>
      private void InitializeComponent() {
         this._TableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
         this._SaveButton = new System.Windows.Forms.Button();
         this._CancelButton = new System.Windows.Forms.Button();
         this._DividerPanel = new System.Windows.Forms.Panel();
         this._TabControl = new System.Windows.Forms.TabControl();
         this._TabPageManual = new System.Windows.Forms.TabPage();
         this._TableLayoutPanelManual = new System.Windows.Forms.TableLayoutPanel();
         this._LabelCount = new System.Windows.Forms.Label();
         this._LabelYear = new System.Windows.Forms.Label();
         this._ManualCountTextBox = new System.Windows.Forms.TextBox();
         this._ManualYearTextBox = new System.Windows.Forms.TextBox();
         this._ManualSourceTextBox = new System.Windows.Forms.TextBox();
         this._LabelSrc = new System.Windows.Forms.Label();
         this._TabPagePredict = new System.Windows.Forms.TabPage();
         this._TableLayoutPanelCalculate = new System.Windows.Forms.TableLayoutPanel();
         this.labelSet = new System.Windows.Forms.Label();
         this._ADTGrid = new System.Windows.Forms.DataGridView();
         this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.Count = new System.Windows.Forms.DataGridViewTextBoxColumn();
         this.Actual = new System.Windows.Forms.DataGridViewCheckBoxColumn();
         this._ActiveFactorSet = new System.Windows.Forms.TextBox();
         this._VariationFactorsButton = new System.Windows.Forms.Button();
         this._LabelAADT = new System.Windows.Forms.Label();
         this._CalculatedAADTBox = new System.Windows.Forms.TextBox();
         this._FactorBox = new System.Windows.Forms.TextBox();
         this._LabelFactor = new System.Windows.Forms.Label();
         this._CountBox = new System.Windows.Forms.TextBox();
         this._CalculatedSource = new System.Windows.Forms.TextBox();
         this._LabelCnt = new System.Windows.Forms.Label();
         this._LabelCalcSrc = new System.Windows.Forms.Label();
         this._TableLayoutPanelMain.SuspendLayout();
         this._TabControl.SuspendLayout();
         this._TabPageManual.SuspendLayout();
         this._TableLayoutPanelManual.SuspendLayout();
         this._TabPagePredict.SuspendLayout();
         this._TableLayoutPanelCalculate.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._ADTGrid)).BeginInit();
         this.SuspendLayout();
         // 
         // _TableLayoutPanelMain
         // 
         this._TableLayoutPanelMain.ColumnCount = 2;
         this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this._TableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._TableLayoutPanelMain.Controls.Add(this._SaveButton, 0, 2);
         this._TableLayoutPanelMain.Controls.Add(this._CancelButton, 1, 2);
         this._TableLayoutPanelMain.Controls.Add(this._DividerPanel, 0, 1);
         this._TableLayoutPanelMain.Controls.Add(this._TabControl, 0, 0);
         this._TableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
         this._TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
         this._TableLayoutPanelMain.RowCount = 3;
         this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelMain.Size = new System.Drawing.Size(562, 248);
         this._TableLayoutPanelMain.TabIndex = 0;
         // 
         // _SaveButton
         // 
         this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._SaveButton.AutoSize = true;
         this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._SaveButton.Location = new System.Drawing.Point(417, 216);
         this._SaveButton.Name = "_SaveButton";
         this._SaveButton.Padding = new System.Windows.Forms.Padding(3);
         this._SaveButton.Size = new System.Drawing.Size(64, 29);
         this._SaveButton.TabIndex = 0;
         this._SaveButton.Text = "Save";
         this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._SaveButton.UseVisualStyleBackColor = true;
         this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
         // 
         // _CancelButton
         // 
         this._CancelButton.AutoSize = true;
         this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this._CancelButton.Location = new System.Drawing.Point(487, 216);
         this._CancelButton.Name = "_CancelButton";
         this._CancelButton.Padding = new System.Windows.Forms.Padding(3);
         this._CancelButton.Size = new System.Drawing.Size(72, 29);
         this._CancelButton.TabIndex = 1;
         this._CancelButton.Text = "Cancel";
         this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._CancelButton.UseVisualStyleBackColor = true;
         // 
         // _DividerPanel
         // 
         this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this._TableLayoutPanelMain.SetColumnSpan(this._DividerPanel, 2);
         this._DividerPanel.Location = new System.Drawing.Point(3, 206);
         this._DividerPanel.Name = "_DividerPanel";
         this._DividerPanel.Size = new System.Drawing.Size(556, 4);
         this._DividerPanel.TabIndex = 2;
         // 
         // _TabControl
         // 
         this._TableLayoutPanelMain.SetColumnSpan(this._TabControl, 2);
         this._TabControl.Controls.Add(this._TabPageManual);
         this._TabControl.Controls.Add(this._TabPagePredict);
         this._TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TabControl.Location = new System.Drawing.Point(3, 3);
         this._TabControl.Name = "_TabControl";
         this._TabControl.SelectedIndex = 0;
         this._TabControl.Size = new System.Drawing.Size(556, 197);
         this._TabControl.TabIndex = 3;
         // 
         // _TabPageManual
         // 
         this._TabPageManual.BackColor = System.Drawing.SystemColors.Control;
         this._TabPageManual.Controls.Add(this._TableLayoutPanelManual);
         this._TabPageManual.Location = new System.Drawing.Point(4, 22);
         this._TabPageManual.Name = "_TabPageManual";
         this._TabPageManual.Padding = new System.Windows.Forms.Padding(3);
         this._TabPageManual.Size = new System.Drawing.Size(548, 171);
         this._TabPageManual.TabIndex = 0;
         this._TabPageManual.Text = "Manually Add AADT";
         // 
         // _TableLayoutPanelManual
         // 
         this._TableLayoutPanelManual.ColumnCount = 2;
         this._TableLayoutPanelManual.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._TableLayoutPanelManual.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this._TableLayoutPanelManual.Controls.Add(this._LabelCount, 0, 0);
         this._TableLayoutPanelManual.Controls.Add(this._LabelYear, 0, 1);
         this._TableLayoutPanelManual.Controls.Add(this._ManualCountTextBox, 1, 0);
         this._TableLayoutPanelManual.Controls.Add(this._ManualYearTextBox, 1, 1);
         this._TableLayoutPanelManual.Controls.Add(this._ManualSourceTextBox, 1, 2);
         this._TableLayoutPanelManual.Controls.Add(this._LabelSrc, 0, 2);
         this._TableLayoutPanelManual.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TableLayoutPanelManual.Location = new System.Drawing.Point(3, 3);
         this._TableLayoutPanelManual.Name = "_TableLayoutPanelManual";
         this._TableLayoutPanelManual.RowCount = 4;
         this._TableLayoutPanelManual.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelManual.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelManual.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
         this._TableLayoutPanelManual.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 89F));
         this._TableLayoutPanelManual.Size = new System.Drawing.Size(542, 165);
         this._TableLayoutPanelManual.TabIndex = 0;
         // 
         // _LabelCount
         // 
         this._LabelCount.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._LabelCount.AutoSize = true;
         this._LabelCount.Location = new System.Drawing.Point(9, 6);
         this._LabelCount.Name = "_LabelCount";
         this._LabelCount.Size = new System.Drawing.Size(38, 13);
         this._LabelCount.TabIndex = 0;
         this._LabelCount.Text = "Count:";
         // 
         // _LabelYear
         // 
         this._LabelYear.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._LabelYear.AutoSize = true;
         this._LabelYear.Location = new System.Drawing.Point(15, 32);
         this._LabelYear.Name = "_LabelYear";
         this._LabelYear.Size = new System.Drawing.Size(32, 13);
         this._LabelYear.TabIndex = 1;
         this._LabelYear.Text = "Year:";
         // 
         // _ManualCountTextBox
         // 
         this._ManualCountTextBox.Location = new System.Drawing.Point(53, 3);
         this._ManualCountTextBox.Name = "_ManualCountTextBox";
         this._ManualCountTextBox.Size = new System.Drawing.Size(68, 20);
         this._ManualCountTextBox.TabIndex = 2;
         this._ManualCountTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._NumericTextBox_KeyPress);
         // 
         // _ManualYearTextBox
         // 
         this._ManualYearTextBox.Location = new System.Drawing.Point(53, 29);
         this._ManualYearTextBox.Name = "_ManualYearTextBox";
         this._ManualYearTextBox.Size = new System.Drawing.Size(68, 20);
         this._ManualYearTextBox.TabIndex = 3;
         this._ManualYearTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._NumericTextBox_KeyPress);
         // 
         // _ManualSourceTextBox
         // 
         this._ManualSourceTextBox.Location = new System.Drawing.Point(53, 55);
         this._ManualSourceTextBox.Name = "_ManualSourceTextBox";
         this._ManualSourceTextBox.Size = new System.Drawing.Size(210, 20);
         this._ManualSourceTextBox.TabIndex = 4;
         // 
         // _LabelSrc
         // 
         this._LabelSrc.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._LabelSrc.AutoSize = true;
         this._LabelSrc.Location = new System.Drawing.Point(3, 57);
         this._LabelSrc.Name = "_LabelSrc";
         this._LabelSrc.Size = new System.Drawing.Size(44, 13);
         this._LabelSrc.TabIndex = 5;
         this._LabelSrc.Text = "Source:";
         // 
         // _TabPagePredict
         // 
         this._TabPagePredict.BackColor = System.Drawing.SystemColors.Control;
         this._TabPagePredict.Controls.Add(this._TableLayoutPanelCalculate);
         this._TabPagePredict.Location = new System.Drawing.Point(4, 22);
         this._TabPagePredict.Name = "_TabPagePredict";
         this._TabPagePredict.Padding = new System.Windows.Forms.Padding(3);
         this._TabPagePredict.Size = new System.Drawing.Size(548, 171);
         this._TabPagePredict.TabIndex = 1;
         this._TabPagePredict.Text = "Predict AADT from Traffic Count";
         // 
         // _TableLayoutPanelCalculate
         // 
         this._TableLayoutPanelCalculate.ColumnCount = 3;
         this._TableLayoutPanelCalculate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45.33938F));
         this._TableLayoutPanelCalculate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 54.66062F));
         this._TableLayoutPanelCalculate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this._TableLayoutPanelCalculate.Controls.Add(this.labelSet, 0, 5);
         this._TableLayoutPanelCalculate.Controls.Add(this._ADTGrid, 0, 0);
         this._TableLayoutPanelCalculate.Controls.Add(this._ActiveFactorSet, 1, 5);
         this._TableLayoutPanelCalculate.Controls.Add(this._VariationFactorsButton, 1, 4);
         this._TableLayoutPanelCalculate.Controls.Add(this._LabelAADT, 1, 3);
         this._TableLayoutPanelCalculate.Controls.Add(this._CalculatedAADTBox, 2, 3);
         this._TableLayoutPanelCalculate.Controls.Add(this._FactorBox, 2, 2);
         this._TableLayoutPanelCalculate.Controls.Add(this._LabelFactor, 1, 2);
         this._TableLayoutPanelCalculate.Controls.Add(this._CountBox, 2, 1);
         this._TableLayoutPanelCalculate.Controls.Add(this._CalculatedSource, 2, 0);
         this._TableLayoutPanelCalculate.Controls.Add(this._LabelCnt, 1, 1);
         this._TableLayoutPanelCalculate.Controls.Add(this._LabelCalcSrc, 1, 0);
         this._TableLayoutPanelCalculate.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TableLayoutPanelCalculate.Location = new System.Drawing.Point(3, 3);
         this._TableLayoutPanelCalculate.Name = "_TableLayoutPanelCalculate";
         this._TableLayoutPanelCalculate.RowCount = 6;
         this._TableLayoutPanelCalculate.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelCalculate.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelCalculate.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelCalculate.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelCalculate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this._TableLayoutPanelCalculate.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this._TableLayoutPanelCalculate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this._TableLayoutPanelCalculate.Size = new System.Drawing.Size(542, 165);
         this._TableLayoutPanelCalculate.TabIndex = 0;
         // 
         // labelSet
         // 
         this.labelSet.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this.labelSet.AutoSize = true;
         this.labelSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.labelSet.Location = new System.Drawing.Point(76, 145);
         this.labelSet.Name = "labelSet";
         this.labelSet.Size = new System.Drawing.Size(118, 13);
         this.labelSet.TabIndex = 12;
         this.labelSet.Text = "Factor Set in Use:  ";
         // 
         // _ADTGrid
         // 
         this._ADTGrid.AllowUserToAddRows = false;
         this._ADTGrid.AllowUserToDeleteRows = false;
         this._ADTGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
         this._ADTGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         this._ADTGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Date,
            this.Count,
            this.Actual});
         this._ADTGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this._ADTGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
         this._ADTGrid.Location = new System.Drawing.Point(3, 3);
         this._ADTGrid.Name = "_ADTGrid";
         this._ADTGrid.ReadOnly = true;
         this._ADTGrid.RowHeadersVisible = false;
         this._TableLayoutPanelCalculate.SetRowSpan(this._ADTGrid, 5);
         this._ADTGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
         this._ADTGrid.Size = new System.Drawing.Size(191, 133);
         this._ADTGrid.TabIndex = 1;
         this._ADTGrid.CurrentCellChanged += new System.EventHandler(this._ADTGrid_CurrentCellChanged);
         // 
         // Date
         // 
         this.Date.DataPropertyName = "Date";
         this.Date.HeaderText = "Date";
         this.Date.Name = "Date";
         this.Date.ReadOnly = true;
         this.Date.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
         this.Date.Width = 36;
         // 
         // Count
         // 
         this.Count.DataPropertyName = "Count";
         this.Count.HeaderText = "Count";
         this.Count.Name = "Count";
         this.Count.ReadOnly = true;
         this.Count.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
         this.Count.Width = 41;
         // 
         // Actual
         // 
         this.Actual.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
         this.Actual.DataPropertyName = "Actual";
         this.Actual.HeaderText = "Actual";
         this.Actual.Name = "Actual";
         this.Actual.ReadOnly = true;
         this.Actual.Resizable = System.Windows.Forms.DataGridViewTriState.True;
         // 
         // _ActiveFactorSet
         // 
         this._TableLayoutPanelCalculate.SetColumnSpan(this._ActiveFactorSet, 2);
         this._ActiveFactorSet.Location = new System.Drawing.Point(200, 142);
         this._ActiveFactorSet.Name = "_ActiveFactorSet";
         this._ActiveFactorSet.ReadOnly = true;
         this._ActiveFactorSet.Size = new System.Drawing.Size(338, 20);
         this._ActiveFactorSet.TabIndex = 13;
         // 
         // _VariationFactorsButton
         // 
         this._VariationFactorsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._VariationFactorsButton.AutoSize = true;
         this._VariationFactorsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._TableLayoutPanelCalculate.SetColumnSpan(this._VariationFactorsButton, 2);
         this._VariationFactorsButton.Location = new System.Drawing.Point(372, 107);
         this._VariationFactorsButton.Name = "_VariationFactorsButton";
         this._VariationFactorsButton.Padding = new System.Windows.Forms.Padding(3);
         this._VariationFactorsButton.Size = new System.Drawing.Size(167, 29);
         this._VariationFactorsButton.TabIndex = 11;
         this._VariationFactorsButton.Text = "View/Edit Variation Factors";
         this._VariationFactorsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._VariationFactorsButton.UseVisualStyleBackColor = true;
         this._VariationFactorsButton.Click += new System.EventHandler(this._VariationFactorsButton_Click);
         // 
         // _LabelAADT
         // 
         this._LabelAADT.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._LabelAADT.AutoSize = true;
         this._LabelAADT.Location = new System.Drawing.Point(328, 84);
         this._LabelAADT.Name = "_LabelAADT";
         this._LabelAADT.Size = new System.Drawing.Size(104, 13);
         this._LabelAADT.TabIndex = 5;
         this._LabelAADT.Text = "=  Calculated AADT:";
         // 
         // _CalculatedAADTBox
         // 
         this._CalculatedAADTBox.Location = new System.Drawing.Point(438, 81);
         this._CalculatedAADTBox.Name = "_CalculatedAADTBox";
         this._CalculatedAADTBox.Size = new System.Drawing.Size(100, 20);
         this._CalculatedAADTBox.TabIndex = 10;
         this._CalculatedAADTBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._NumericTextBox_KeyPress);
         // 
         // _FactorBox
         // 
         this._FactorBox.Location = new System.Drawing.Point(438, 55);
         this._FactorBox.Name = "_FactorBox";
         this._FactorBox.ReadOnly = true;
         this._FactorBox.Size = new System.Drawing.Size(100, 20);
         this._FactorBox.TabIndex = 8;
         // 
         // _LabelFactor
         // 
         this._LabelFactor.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._LabelFactor.AutoSize = true;
         this._LabelFactor.Location = new System.Drawing.Point(382, 58);
         this._LabelFactor.Name = "_LabelFactor";
         this._LabelFactor.Size = new System.Drawing.Size(50, 13);
         this._LabelFactor.TabIndex = 3;
         this._LabelFactor.Text = "X  Factor";
         // 
         // _CountBox
         // 
         this._CountBox.Location = new System.Drawing.Point(438, 29);
         this._CountBox.Name = "_CountBox";
         this._CountBox.ReadOnly = true;
         this._CountBox.Size = new System.Drawing.Size(100, 20);
         this._CountBox.TabIndex = 7;
         // 
         // _CalculatedSource
         // 
         this._CalculatedSource.Location = new System.Drawing.Point(438, 3);
         this._CalculatedSource.Name = "_CalculatedSource";
         this._CalculatedSource.Size = new System.Drawing.Size(100, 20);
         this._CalculatedSource.TabIndex = 14;
         // 
         // _LabelCnt
         // 
         this._LabelCnt.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._LabelCnt.AutoSize = true;
         this._LabelCnt.Location = new System.Drawing.Point(358, 32);
         this._LabelCnt.Name = "_LabelCnt";
         this._LabelCnt.Size = new System.Drawing.Size(74, 13);
         this._LabelCnt.TabIndex = 2;
         this._LabelCnt.Text = "24-hour Count";
         // 
         // _LabelCalcSrc
         // 
         this._LabelCalcSrc.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this._LabelCalcSrc.AutoSize = true;
         this._LabelCalcSrc.Location = new System.Drawing.Point(388, 6);
         this._LabelCalcSrc.Name = "_LabelCalcSrc";
         this._LabelCalcSrc.Size = new System.Drawing.Size(44, 13);
         this._LabelCalcSrc.TabIndex = 15;
         this._LabelCalcSrc.Text = "Source:";
         // 
         // AADTEditForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this._CancelButton;
         this.ClientSize = new System.Drawing.Size(562, 248);
         this.Controls.Add(this._TableLayoutPanelMain);
         this.Icon = global::VELVATEC.Roadsoft.Road.Properties.Resources.adt_icon;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AADTEditForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Edit AADT";
         this.Shown += new System.EventHandler(this.Form_Shown);
         this._TableLayoutPanelMain.ResumeLayout(false);
         this._TableLayoutPanelMain.PerformLayout();
         this._TabControl.ResumeLayout(false);
         this._TabPageManual.ResumeLayout(false);
         this._TableLayoutPanelManual.ResumeLayout(false);
         this._TableLayoutPanelManual.PerformLayout();
         this._TabPagePredict.ResumeLayout(false);
         this._TableLayoutPanelCalculate.ResumeLayout(false);
         this._TableLayoutPanelCalculate.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this._ADTGrid)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion WinForms generated code
   }
}
