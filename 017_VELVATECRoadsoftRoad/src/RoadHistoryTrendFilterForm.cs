/*
 * Dialog that collects a start year, an end year and a saved filter, then opens the surface
 * condition trend form. On load it fills both year lists from the earliest history date and
 * restores the last choices from the module settings. Run checks the choices, saves them back into
 * the same settings object and shows the trend form modally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
   public class RoadHistoryTrendFilterForm : RSLDCBaseForm
   {
      protected RoadModuleManager _RoadModuleManager;
      private FilterBuilder _FilterBuilder;
      private short _FilterID;
      private RoadModuleSettings _Settings;
      public const short OLDEST_YEAR = 1900;
      public const string BAD_YEAR = "Year must be greater than 1900.";
      public const string INVALID_YEAR = "Invalid Year";
      private IContainer components;
      private TableLayoutPanel _TableLayoutPanel;
      private TextBox _FilterNameTextBox;
      private Button _Cancel;
      private Button _Run;
      private Button _SelectFilterButton;      
      private ComboBox _cboBoxTo;
      private Label lblFr;
      private Label lblTo;
      private ComboBox _cboBoxFrom;

      /// <summary>
      /// The button images are set after InitializeComponent because that call creates the buttons.
      /// </summary>
      internal RoadHistoryTrendFilterForm(RoadModuleManager roadModuleManager, FilterBuilder filterBuilder, RoadModuleSettings settings)
      {
         InitializeComponent();

         _SelectFilterButton.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.Apply_Filter;
         _Cancel.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
         _Run.Image = global::VELVATEC.Roadsoft.Road.Properties.Resources.apply;

         _RoadModuleManager = roadModuleManager;
         _FilterBuilder = filterBuilder;
         _Settings = settings;
      }

      private void RoadHistoryTrendFilterForm_Load(object sender, EventArgs e)
      {
         try
         {
            // Receives the earliest year of RSMDate in ROAD_History, or 0 when the table has no
            // dates or the result fails to parse.
            short _MaxYear = 0;
            short.TryParse(
               DALUtils.Inline.GetScalar(
                  CoreUtils.GlobalUserInfo.ConnectionInfo,
                  @"SELECT IsNull(YEAR(Min(RSMDate)), 0) as RateYear FROM ROAD_History ",
                  null).ToString(),
               out _MaxYear);
            List<short> _ListFrom = new List<short>();
            List<short> _ListTo = new List<short>();

            if (_MaxYear > 0)
            {
               // Lists years in descending order, from the current year down to the earliest
               // history year inclusive.
               for (short _i = (short)DateTime.Now.Year; _i >= _MaxYear; _i--)
               {
                  _ListFrom.Add(_i);
                  _ListTo.Add(_i);
               }
            }
            else
            {
               // Without history dates it falls back to six years, the current year down to five
               // years earlier.
               for (short _i = (short)DateTime.Now.Year; _i >= DateTime.Now.Year - 5; _i--)
               {
                  _ListFrom.Add(_i);
                  _ListTo.Add(_i);
               }
            }

            // Each combo gets its own list, so a selection in one does not move the other.
            _cboBoxFrom.DataSource = _ListFrom;
            _cboBoxTo.DataSource = _ListTo;

            if (_Settings.SurfaceConditionTrendSettings.YearFrom == 0)
            {
               int _FromIndex = 0;

               // The default start year is the sixth entry, five years before the current year,
               // when there are at least six entries; otherwise it is the oldest one. The variable
               // holds a year, not an index.
               if (_cboBoxFrom.Items.Count >= 6)
               {
                  _FromIndex = Int16.Parse(_cboBoxFrom.Items[5].ToString());
               }
               else
               {
                  _FromIndex = Int16.Parse(_cboBoxFrom.Items[_cboBoxFrom.Items.Count - 1].ToString());
               }

               _Settings.SurfaceConditionTrendSettings.YearFrom = _FromIndex;
            }

            if (_Settings.SurfaceConditionTrendSettings.YearTo == 0)
            {
               // The default end year is the first entry, which is the current year.
               _Settings.SurfaceConditionTrendSettings.YearTo = Int16.Parse(_cboBoxTo.Items[0].ToString());
            }

            // Setting Text rather than an index still shows a saved year that is not in the list.
            _cboBoxFrom.Text = _Settings.SurfaceConditionTrendSettings.YearFrom.ToString();
            _cboBoxTo.Text = _Settings.SurfaceConditionTrendSettings.YearTo.ToString();

            if (_Settings.SurfaceConditionTrendSettings.FilterID > 0)
            {
               _FilterID = _Settings.SurfaceConditionTrendSettings.FilterID;
               _FilterNameTextBox.Text = _Settings.SurfaceConditionTrendSettings.FilterName;
            }
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
            // After any failure during load, Run stays disabled, so a half-filled dialog cannot
            // start the trend form.
            _Run.Enabled = false;
         }
      }

      private void _Cancel_Click(object sender, EventArgs e)
      {
         try
         {
            DialogResult = DialogResult.Cancel;
            Close();
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      private void _Run_Click(object sender, EventArgs e)
      {
         try
         {

            // A filter ID of 0 means no filter has been chosen, either in this session or in the
            // saved settings.
            if (_FilterID == 0)
            {
               MessageBox.Show(
                  this, 
                  @"Filter must be selected",
                  @"No Filter selected",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Hand);
               return;
            }

            //validate the start year
            short _FromYear = 0;
            // When parsing fails, _FromYear stays 0 and is caught by the OLDEST_YEAR check below.
            short.TryParse(_cboBoxFrom.Text.ToString(), out _FromYear);
            if (_cboBoxFrom.Text.Length <= 0 || _FromYear < OLDEST_YEAR)
            {
               MessageBox.Show(BAD_YEAR, INVALID_YEAR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               return;
            }

            //validate the end year
            short _ToYear = 0;
            short.TryParse(_cboBoxTo.Text.ToString(), out _ToYear);
            if (_cboBoxTo.Text.Length <= 0 || _ToYear < OLDEST_YEAR)
            {
               MessageBox.Show(BAD_YEAR, INVALID_YEAR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               return;
            }

            //compare the start and end years
            if (_FromYear >= _ToYear)
            {
               MessageBox.Show(@"'Start Year' must be less than the 'End Year'.", INVALID_YEAR, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
               return;
            }

            // Runs only after all checks pass. The filter is populated and the settings are saved
            // before the trend form reads them.
            _FilterBuilder.PopulateFilter_LegacySync();
            _Settings.SurfaceConditionTrendSettings.YearFrom = Int32.Parse(_cboBoxFrom.Text);
            _Settings.SurfaceConditionTrendSettings.YearTo = Int32.Parse(_cboBoxTo.Text);
            _Settings.SurfaceConditionTrendSettings.FilterID = _FilterID;
            _Settings.SurfaceConditionTrendSettings.FilterName = _FilterNameTextBox.Text;
            _Settings.Save();
            
            // The trend form is shown modally and disposed when it closes, while this dialog stays
            // open for another run.
            using (RoadHistoryTrendForm _Form = new RoadHistoryTrendForm(_RoadModuleManager, _Settings, _FilterID, _FilterNameTextBox.Text))
            {
               _Form.ShowDialog(this);
            }
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      private void RoadHistoryTrendFilterForm_FormClosed(object sender, FormClosedEventArgs e)
      {

      }

      private void _SelectFilterButton_Click(object sender, EventArgs e)
      {
         try
         {
            short _FilterID;
            string _FilterName;
            // The name and ID change only when the filter list returns true. The local _FilterID
            // shadows the field, which is why the field is written through this.
            if (FilterListForm.GetFilterIDAndName(_FilterBuilder, out _FilterID, out _FilterName))
            {
               this._FilterID = _FilterID;
               _FilterNameTextBox.Text = _FilterName;
            }
         }
         catch (Exception exception)
         {
            CommonUtils.DisplayException(exception, this);
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Lays out a seven-column table: row 0 holds the year labels and combos, row 1 the read-only
      /// filter name across four columns next to the select button, and row 2 Run and Cancel. It
      /// also wires the Click, Load and FormClosed handlers.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoadHistoryTrendFilterForm));
         this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
         this._cboBoxTo = new System.Windows.Forms.ComboBox();
         this.lblFr = new System.Windows.Forms.Label();
         this.lblTo = new System.Windows.Forms.Label();
         this._cboBoxFrom = new System.Windows.Forms.ComboBox();
         this._SelectFilterButton = new System.Windows.Forms.Button();
         this._FilterNameTextBox = new System.Windows.Forms.TextBox();
         this._Cancel = new System.Windows.Forms.Button();
         this._Run = new System.Windows.Forms.Button();
         this._TableLayoutPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // _TableLayoutPanel
         // 
         this._TableLayoutPanel.AutoSize = true;
         this._TableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._TableLayoutPanel.ColumnCount = 7;
         this._TableLayoutPanel.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle()));
         this._TableLayoutPanel.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle()));
         this._TableLayoutPanel.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle()));
         this._TableLayoutPanel.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F)));
         this._TableLayoutPanel.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle()));
         this._TableLayoutPanel.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle()));
         this._TableLayoutPanel.ColumnStyles.Add((new System.Windows.Forms.ColumnStyle()));
         this._TableLayoutPanel.Controls.Add(this._cboBoxTo, 3, 0);
         this._TableLayoutPanel.Controls.Add(this.lblFr, 0, 0);
         this._TableLayoutPanel.Controls.Add(this.lblTo, 2, 0);
         this._TableLayoutPanel.Controls.Add(this._cboBoxFrom, 1, 0);
         this._TableLayoutPanel.Controls.Add(this._SelectFilterButton, 4, 1);
         this._TableLayoutPanel.Controls.Add(this._FilterNameTextBox, 0, 1);
         this._TableLayoutPanel.Controls.Add(this._Cancel, 6, 2);
         this._TableLayoutPanel.Controls.Add(this._Run, 5, 2);
         this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
         this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this._TableLayoutPanel.Name = "_TableLayoutPanel";
         this._TableLayoutPanel.RowCount = 3;
         this._TableLayoutPanel.RowStyles.Add((new System.Windows.Forms.RowStyle()));
         this._TableLayoutPanel.RowStyles.Add((new System.Windows.Forms.RowStyle()));
         this._TableLayoutPanel.RowStyles.Add((new System.Windows.Forms.RowStyle()));
         this._TableLayoutPanel.Size = new System.Drawing.Size(598, 109);
         this._TableLayoutPanel.TabIndex = 8;
         // 
         // _cboBoxTo
         // 
         this._cboBoxTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this._cboBoxTo.FormattingEnabled = true;
         this._cboBoxTo.Location = new System.Drawing.Point(215, 4);
         this._cboBoxTo.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this._cboBoxTo.Name = "_cboBoxTo";
         this._cboBoxTo.Size = new System.Drawing.Size(63, 25);
         this._cboBoxTo.TabIndex = 16;
         // 
         // lblFr
         // 
         this.lblFr.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.lblFr.AutoSize = true;
         this.lblFr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblFr.Location = new System.Drawing.Point(3, 10);
         this.lblFr.Name = "lblFr";
         this.lblFr.Size = new System.Drawing.Size(68, 13);
         this.lblFr.TabIndex = 17;
         this.lblFr.Text = "Start Year:";
         this.lblFr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // lblTo
         // 
         this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this.lblTo.AutoSize = true;
         this.lblTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.lblTo.Location = new System.Drawing.Point(146, 10);
         this.lblTo.Name = "lblTo";
         this.lblTo.Size = new System.Drawing.Size(63, 13);
         this.lblTo.TabIndex = 18;
         this.lblTo.Text = "End Year:";
         this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _cboBoxFrom
         // 
         this._cboBoxFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this._cboBoxFrom.FormattingEnabled = true;
         this._cboBoxFrom.Location = new System.Drawing.Point(77, 4);
         this._cboBoxFrom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this._cboBoxFrom.Name = "_cboBoxFrom";
         this._cboBoxFrom.Size = new System.Drawing.Size(63, 25);
         this._cboBoxFrom.TabIndex = 15;
         // 
         // _SelectFilterButton
         // 
         this._SelectFilterButton.AutoSize = true;
         this._SelectFilterButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._SelectFilterButton.Location = new System.Drawing.Point(415, 37);
         this._SelectFilterButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this._SelectFilterButton.Name = "_SelectFilterButton";
         this._SelectFilterButton.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
         this._SelectFilterButton.Size = new System.Drawing.Size(10, 12);
         this._SelectFilterButton.TabIndex = 14;
         this._SelectFilterButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._SelectFilterButton.UseVisualStyleBackColor = true;
         this._SelectFilterButton.Click += new System.EventHandler(this._SelectFilterButton_Click);
         // 
         // _FilterNameTextBox
         // 
         this._FilterNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
         this._TableLayoutPanel.SetColumnSpan(this._FilterNameTextBox, 4);
         this._FilterNameTextBox.Location = new System.Drawing.Point(3, 37);
         this._FilterNameTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this._FilterNameTextBox.Name = "_FilterNameTextBox";
         this._FilterNameTextBox.ReadOnly = true;
         this._FilterNameTextBox.Size = new System.Drawing.Size(406, 25);
         this._FilterNameTextBox.TabIndex = 13;
         this._FilterNameTextBox.Text = "{Select filter} -->";
         // 
         // _Cancel
         // 
         this._Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
         this._Cancel.AutoSize = true;
         this._Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
         this._Cancel.Location = new System.Drawing.Point(516, 70);
         this._Cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this._Cancel.Name = "_Cancel";
         this._Cancel.Padding = new System.Windows.Forms.Padding(1);
         this._Cancel.Size = new System.Drawing.Size(79, 31);
         this._Cancel.TabIndex = 3;
         this._Cancel.Text = "Cancel";
         this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this._Cancel.UseVisualStyleBackColor = true;
         this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
         // 
         // _Run
         // 
         this._Run.AutoSize = true;
         this._Run.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
         this._Run.Location = new System.Drawing.Point(431, 70);
         this._Run.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this._Run.Name = "_Run";
         this._Run.Padding = new System.Windows.Forms.Padding(1);
         this._Run.Size = new System.Drawing.Size(79, 31);
         this._Run.TabIndex = 2;
         this._Run.Text = "Run";
         this._Run.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this._Run.UseVisualStyleBackColor = true;
         this._Run.Click += new System.EventHandler(this._Run_Click);
         // 
         // RoadHistoryTrendFilterForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(598, 109);
         this.Controls.Add(this._TableLayoutPanel);
         this.Font = new System.Drawing.Font("Segoe UI", 10F);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "RoadHistoryTrendFilterForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Surface Condition Trend Filter";
         this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RoadHistoryTrendFilterForm_FormClosed);
         this.Load += new System.EventHandler(this.RoadHistoryTrendFilterForm_Load);
         this._TableLayoutPanel.ResumeLayout(false);
         this._TableLayoutPanel.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
