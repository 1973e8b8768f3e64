/*
 * Collects a fiscal-year begin date and turns it into a report date range that depends on the
 * export type given to the constructor. The constructor fills the picker from the saved module
 * settings, or else from the current month, and sets the captions for the type. On Export the
 * chosen date is saved to the settings, the range is derived, and a results dialog is shown
 * modally. This form then closes. The bridge path runs its stored procedure here and passes the
 * table on, while the road-project paths pass the range itself.
 */
#region using statements

using System;
using System.Windows.Forms;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.TalvaDor;


#endregion

namespace VELVATEC.Roadsoft.TalvaDor.Forms
{
    /// <summary>
    /// Asks user for dates, for the different reports.
    /// </summary>
    public class RALLANEXExportDatesForm : RSLDCBaseForm
    {
        DateTime _startDate;
        DateTime _endDate;
        /// <summary>
        /// Hold the derived inclusive range, set only in the Export handler just before a results
        /// dialog is built from it.
        /// </summary>
        DateTime _calculatedStartDate;
        DateTime _calculatedEndDate;

        /// <summary>
        /// Compared against "Current", "Planned" and "Bridge". Any other value keeps the designer
        /// captions, and Export then only saves the date and closes.
        /// </summary>
        string _ExportType;

        ViewManager _ViewManager;
        TalvaDorModuleManager _TalvaDor;
        TalvaDorModuleSettings _UserSettings;
        #region public properties

        /// <summary>
        /// The start date
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// The end date
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Constructor sets up order list
        /// </summary>
        internal RALLANEXExportDatesForm(ViewManager ViewManager, TalvaDorModuleSettings settings, string ExportType,
            TalvaDorModuleManager TalvaDor)
        {
            // Must run first, since it creates _StartDateControl and _MainLabel, which the lines
            // below write. It also sets a picker value that the code below replaces.
            InitializeComponent();

            _ExportType = ExportType;
            _ViewManager = ViewManager;
            _UserSettings = settings;
            _TalvaDor = TalvaDor;

            // new DateTime(1, 1, 1) is the default DateTime value and is treated as no saved date,
            // so the fallback below is used.
            if (_UserSettings != null && _UserSettings.ExportBeginDate != new DateTime(1, 1, 1))
            {
                if (_UserSettings.ExportBeginDate != null)
                {
                    _StartDateControl.Value = _UserSettings.ExportBeginDate;
                }
            }
            else
            {
                // Without a saved date, October to December suggests January 1 of this year, and
                // earlier months suggest January 1 of last year.
                if (DateTime.Now.Month >= 10)
                {
                    _StartDateControl.Value = new DateTime(DateTime.Now.Year, 1, 1);
                }
                else
                {
                    _StartDateControl.Value = new DateTime(DateTime.Now.Year - 1, 1, 1);
                }
            }
            
            // Only the window title and instruction text change here. The date arithmetic for each
            // type lives in the Export handler.
            switch (_ExportType)
            {
                case "Current":
                    this.Text = "RALLANEX Completed Road Projects (Completed Fiscal Year)";
                    _MainLabel.Text = "Use the dates of your COMPLETED fiscal year. \nThis must be a full year.";
                    break;
                case "Planned":
                    this.Text = "RALLANEX Planned/Scheduled Road Projects (Next 3 Fiscal Years)";
                    _MainLabel.Text = "Use the dates of your COMPLETED fiscal year. \nThe dates for the next 3 fiscal years are calculated for you.";
                    break;
                case "Bridge":
                    this.Text = "RALLANEX Bridge Projects (Completed & Next 3 Fiscal Years)";
                    _MainLabel.Text = "Use the dates of your COMPLETED fiscal year. \nThe dates for the next 3 fiscal years are calculated for you.";
                    break;
            }
        }

        #endregion

        #region private methods

        private void c1Label2_Click(object sender, EventArgs e)
        {

        }

        private void c1Label1_Click(object sender, EventArgs e)
        {

        }

        private void StartDateControl_TextChanged(object sender, EventArgs e)
        {

        }

        private void EndDateControl_TextChanged(object sender, EventArgs e)
        {

        }

        private void c1Label3_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void _MainLabel_Click(object sender, EventArgs e)
        {

        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            // Stash the selected date for future reference
            if (_UserSettings != null)
            {
                // Saved before any query runs, so the date is kept for the next opening even if
                // the export that follows throws.
                _UserSettings.ExportBeginDate = _StartDateControl.Value;
                _UserSettings.Save();
            }

            if (_ExportType == "Bridge")
            {
                _calculatedStartDate = _StartDateControl.Value.Date;
                // Four years less a day, covering the completed year and the three after it. A
                // start of July 1 of year Y gives an end of June 30 of Y+4.
                _calculatedEndDate = _calculatedStartDate.AddYears(4).AddDays(-1).Date; 

                // The stored procedure runs before the dialog is built, and the using block
                // disposes the dialog once ShowDialog returns.
                using (RALLANEXDisplayBridgeResults form = new RALLANEXDisplayBridgeResults(
                        Procs.GetDataTable(Core.CoreUtils.GlobalUserInfo.ConnectionInfo,
                        "RALLANEX_GetBridgeProjectData",
                        new object[] { "@startTime", _calculatedStartDate, "@endTime", _calculatedEndDate }),
                        _ViewManager, _TalvaDor))
                {
                    form.Text = "RALLANEX Bridge Data"; form.ShowDialog(this);
                }
            }
            else if (_ExportType == "Current")
            {
                _calculatedStartDate = _StartDateControl.Value.Date;
                // One full year. A start of January 1 of Y gives an end of December 31 of Y.
                _calculatedEndDate = _calculatedStartDate.AddYears(1).AddDays(-1).Date;

                using (RALLANEXDisplayProjectResults form = new RALLANEXDisplayProjectResults(_ViewManager, _TalvaDor, 
                    _UserSettings, _ExportType, _calculatedStartDate, _calculatedEndDate))
                {
                    form.Text = "Completed Road Projects Export"; form.ShowDialog(this);
                }
            }
            else if (_ExportType == "Planned")
            {
                // Planned work starts a year after the completed year and spans three years.
                // Picking January 1 of Y gives January 1 of Y+1 through December 31 of Y+3.
                _calculatedStartDate = _StartDateControl.Value.Date.AddYears(1);
                _calculatedEndDate = _calculatedStartDate.AddYears(3).AddDays(-1).Date;
                using (RALLANEXDisplayProjectResults form = new RALLANEXDisplayProjectResults(_ViewManager, _TalvaDor, 
                    _UserSettings, _ExportType, _calculatedStartDate, _calculatedEndDate))
                {
                    form.Text = "Planned/Scheduled Road Projects Export"; form.ShowDialog(this);
                }
            }
            // Reached after any results dialog has been closed, so this form closes whichever
            // branch ran.
            this.Close();
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label _StartDateLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label _MainLabel;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.DateTimePicker _StartDateControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the label over both columns, with the begin-date label and picker on the second
        /// row and the buttons at the lower right. The picker's MinDate keeps chosen dates from
        /// 1900 on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALLANEXExportDatesForm));
            this._StartDateLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._MainLabel = new System.Windows.Forms.Label();
            this._StartDateControl = new System.Windows.Forms.DateTimePicker();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _StartDateLabel
            // 
            this._StartDateLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._StartDateLabel.Location = new System.Drawing.Point(65, 61);
            this._StartDateLabel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this._StartDateLabel.Name = "_StartDateLabel";
            this._StartDateLabel.Size = new System.Drawing.Size(131, 19);
            this._StartDateLabel.TabIndex = 6;
            this._StartDateLabel.Text = "Fiscal Year Begin Date:";
            this._StartDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._MainLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._StartDateControl, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._StartDateLabel, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(433, 150);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this._CancelButton);
            this.flowLayoutPanel1.Controls.Add(this._OKButton);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(265, 85);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(165, 27);
            this.flowLayoutPanel1.TabIndex = 9;
            // 
            // _CancelButton
            // 
            this._CancelButton.Location = new System.Drawing.Point(87, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(75, 23);
            this._CancelButton.TabIndex = 1;
            this._CancelButton.Text = "Close";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OKButton
            // 
            this._OKButton.Location = new System.Drawing.Point(6, 3);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Size = new System.Drawing.Size(75, 23);
            this._OKButton.TabIndex = 0;
            this._OKButton.Text = "Export";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _MainLabel
            // 
            this._MainLabel.AutoSize = true;
            this._MainLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._MainLabel.CausesValidation = false;
            this.tableLayoutPanel1.SetColumnSpan(this._MainLabel, 2);
            this._MainLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._MainLabel.Location = new System.Drawing.Point(3, 0);
            this._MainLabel.Name = "_MainLabel";
            this._MainLabel.Padding = new System.Windows.Forms.Padding(4);
            this._MainLabel.Size = new System.Drawing.Size(427, 49);
            this._MainLabel.TabIndex = 10;
            this._MainLabel.Text = "ALWAYS use the dates of your COMPLETED fiscal year.  \r\nFuture years are calculated for you, if necessary.  \r\n\r\n";
            this._MainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._MainLabel.Click += new System.EventHandler(this._MainLabel_Click);
            // 
            // _StartDateControl
            // 
            this._StartDateControl.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._StartDateControl.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._StartDateControl.Location = new System.Drawing.Point(265, 59);
            this._StartDateControl.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this._StartDateControl.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this._StartDateControl.Name = "_StartDateControl";
            this._StartDateControl.Size = new System.Drawing.Size(128, 20);
            this._StartDateControl.TabIndex = 11;
            this._StartDateControl.Value = new System.DateTime(2016, 1, 1, 0, 0, 0, 0);
            // 
            // RALLANEXExportDatesForm
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(433, 150);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RALLANEXExportDatesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "RALLANEX Projects";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
