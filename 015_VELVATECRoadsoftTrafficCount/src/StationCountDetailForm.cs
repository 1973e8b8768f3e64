/*
 * Shows and edits the per-interval traffic counts of the station count held by the
 * StationDataManager passed in. The constructor copies that count's IDs and start time, then
 * PopulateData builds one grid row per interval slot from the start to the end of the duration.
 * Each slot takes a stored detail row's count where one matches and zero otherwise. Slot times are
 * HHMM integers, such as 730 for 07:30, shared by PopulateData, Grid_Add, ConvertValueTo4Digits
 * and GetHoursCode. Save runs the delete procedure for the count and then writes back every row
 * whose count is above zero; Zero All Counts runs the same delete and rebuilds the grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;
using VELVATEC.Roadsoft.Shared.Properties;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.TrafficCount
{
    /// <summary>
    /// The constructor dereferences StationDataManager.CurrentCount straight away, so a current
    /// count must be set before this form is created.
    /// </summary>
    public class StationCountDetailForm : RSLDCBaseDockableForm
    {
        private StationDataManager _StationDataManager;
        /// <summary>
        /// Copied from CurrentCount once, at construction; every database call on this form uses
        /// these copies rather than rereading the manager.
        /// </summary>
        private int _StationID;
        private int _StationCountID;
        /// <summary>
        /// Keeps the time of day as well as the date, so the day loop in PopulateData compares
        /// against a value that carries the start time.
        /// </summary>
        private DateTime _StartDate;
        /// <summary>
        /// Start time as an HHMM integer, e.g. 14:15 gives 1415; PopulateData reads it only to find
        /// the end slot of a "One Hour" duration.
        /// </summary>
        private int _StartHour;
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button _DeleteAll;
        private DataGridView _CountDetailDataGridView;
        private TextBox _CountsForLabel;
        private Button _Save;
        private Button _Cancel;
        /// <summary>
        /// The grid columns are addressed by index throughout: 0 Date, 1 Hour as 4-digit text, 2
        /// Count, and 3 the hidden hours code.
        /// </summary>
        private DataGridCalendarColumn Date;
        private DataGridViewTextBoxColumn Hour;
        private DataGridViewTextBoxColumn Count;
        private DataGridViewTextBoxColumn Code;

        internal StationCountDetailForm(StationDataManager stationDataManager)
            : base()
        {
            this.InitializeComponent();
            _DeleteAll.Image = (Image)Resources.delete;
            _Save.Image = (Image)Resources.accept;
            _Cancel.Image = (Image)Resources.cancel;
            Utilities.SetDataGridViewDefaults(_CountDetailDataGridView);
            this.StationDataManager = stationDataManager;
            _StationID = this.StationDataManager.CurrentCount.StationID;
            _StationCountID = this.StationDataManager.CurrentCount.ID;

            _CountsForLabel.Text = "Duration: " + (this.StationDataManager.CurrentCount.Duration)?.ToString() + "   Interval: " + this.StationDataManager.CurrentCount.Interval + "   Start: " + this.StationDataManager.CurrentCount.StartTime.Month + "/" + this.StationDataManager.CurrentCount.StartTime.Day + "/" + this.StationDataManager.CurrentCount.StartTime.Year;

            _StartDate = this.StationDataManager.CurrentCount.StartTime;
            // Example: a start of 07:30 gives 7 * 100 + 30 = 730.
            _StartHour = (_StartDate.Hour * 100) + _StartDate.Minute;

            // Only column 2, the count, is left editable; the date, hour and code of each row come
            // from PopulateData.
            _CountDetailDataGridView.AutoGenerateColumns = false;
            _CountDetailDataGridView.Columns[0].ReadOnly = true;
            _CountDetailDataGridView.Columns[1].ReadOnly = true;
            _CountDetailDataGridView.Columns[2].ReadOnly = false;
            _CountDetailDataGridView.Columns[3].ReadOnly = true;

            // The grid is filled once here and rebuilt only after Zero All Counts.
            this.PopulateData();
        }

        private StationDataManager StationDataManager
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return _StationDataManager;
            }
            set
            {
                if (_StationDataManager != value)
                {
                    _StationDataManager = value;
                }
            }
        }

        private void _Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Writes the grid back to the database: parse check, delete, then one CreateNewDetail call
        /// per row with a count above zero. A zero row is simply left absent, and PopulateData
        /// shows absent slots as zero.
        /// </summary>
        private void _Save_Click(object sender, EventArgs e)
        {
            try
            {
                //deactivate the column so that it does not fire it's validation event.  otherwise your new count will be lost.
                _CountDetailDataGridView.Columns[2].ReadOnly = true;

                // every count must parse before anything stored is deleted
                foreach (DataGridViewRow checkRow in _CountDetailDataGridView.Rows)
                {
                    int.Parse(checkRow.Cells[2].Value.ToSafeString());
                }

                //delete all stored detail counts; only the non-zero counts are written back below
                Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationCountDetailDeleteByCountID", "@StationID", _StationID, "@StationCountID", _StationCountID);

                // Rows are written in grid order, which PopulateData built in date and slot order.
                foreach (DataGridViewRow row in _CountDetailDataGridView.Rows)
                {
                    if (int.Parse(_CountDetailDataGridView.Rows[row.Index].Cells[2].Value.ToSafeString()) > 0)
                    {
                        var currentDate = (DateTime)_CountDetailDataGridView.Rows[row.Index].Cells[0].Value;
                        // Column 3 holds the hours code (a stored code or one from GetHoursCode),
                        // and that value is what is passed to CreateNewDetail, not the visible
                        // Hour text.
                        var currentHour = (int)_CountDetailDataGridView.Rows[row.Index].Cells[3].Value;

                        StationDetailCount.CreateNewDetail(_StationID, _StationCountID, currentDate.Date, currentHour, int.Parse(_CountDetailDataGridView.Rows[row.Index].Cells[2].Value.ToSafeString()));
                    }
                }

                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                // Re-enables editing so the user can correct the value. An exception thrown by the
                // first parse loop arrives here before the delete procedure has run, so stored
                // rows are unchanged.
                _CountDetailDataGridView.Columns[2].ReadOnly = false;
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Only an OK answer goes on. The delete uses the same procedure as Save, then the count's
        /// details are refreshed and the grid is rebuilt from what the database now holds.
        /// </summary>
        private void _DeleteAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show(this, "All traffic counts will be deleted.  Are you sure you want to continue?", "Delete Count Detail", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                {
                    return;
                }
                Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_StationCountDetailDeleteByCountID", "@StationID", _StationID, "@StationCountID", _StationCountID);
                this.StationDataManager.CurrentCount.RefreshDetails();
                this.PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Checks the count column only; row index -1 is the header. It warns but never sets
        /// e.Cancel, so the typed text stays in the cell, and the parse loop in Save is what stops
        /// non-numeric input.
        /// </summary>
        private void _CountDetailDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 2 && e.RowIndex > -1)
                {
                    if (!this._CountDetailDataGridViewValidate(2, e.RowIndex, e.FormattedValue.ToSafeString()))
                    {
                        MessageBox.Show(this, "Values must be positive numeric.", "Invalid Numeric", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Rebuilds the grid by merging a fixed timeline of slots with the stored detail rows. The
        /// timeline runs day by day from _StartDate to endDateSpan, and each day from indexHour to
        /// endTime in steps of the interval. If CurrentStation is null, the grid is left empty and
        /// Save stays disabled.
        /// </summary>
        private void PopulateData()
        {
            while (_CountDetailDataGridView.Rows.Count > 0)
            {
                DataGridViewRow row = _CountDetailDataGridView.Rows[0];
                _CountDetailDataGridView.Rows.Remove(row);
            }

            // Save is turned back on only after the whole timeline has been added.
            _Save.Enabled = false;

            _CountDetailDataGridView.Columns[3].Visible = false;

            if (this.StationDataManager.CurrentStation != null)
            {
                DateTime endDateSpan = _StartDate;

                // A duration that matches no case, such as "One Hour", leaves endDateSpan at
                // _StartDate, so only the first day is walked.
                switch (this.StationDataManager.CurrentCount.Duration.ToString())
                {
                    case "24 Hour":
                        endDateSpan = _StartDate.AddDays(1d);
                        break;
                    case "48 Hour":
                        endDateSpan = _StartDate.AddDays(2d);
                        break;
                    case "3 Day":
                    case "4 Day":
                    case "5 Day":
                    case "6 Day":
                    case "7 Day":
                        // Takes the first character as the day count, e.g. "5 Day" gives 5.
                        var days = int.Parse(this.StationDataManager.CurrentCount.Duration.ToString().Substring(0, 1));
                        endDateSpan = _StartDate.AddDays(days);
                        break;
                }

                var intevalCode = 0;

                // Turns the interval description into its numeric code, read as Int16 from the
                // first returned row; GetHoursCode needs that code.
                using (DataTable dt = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT Code FROM [zlkTCOUNT_Intervals] WHERE Description = @Description", "@Description", this.StationDataManager.CurrentCount.Interval.ToString()))
                {
                    intevalCode = (Int16)dt.Rows[0]["Code"];
                }

                // endTime is the last slot of a full day for the interval, e.g. 2345 for 15
                // minutes. An interval text matching no case keeps a step of 5 with an end of
                // 2300.
                int endTime = 2300;
                int _IntervalIndex = 5, _IntervalCode = intevalCode;
                switch (this.StationDataManager.CurrentCount.Interval.ToString())
                {
                    case "2 Hours":
                        _IntervalIndex = 200;                       
                        break;
                    case "1 Hour":
                        _IntervalIndex = 100;
                        break;
                    case "30 Minute":
                        _IntervalIndex = 30;
                        endTime = 2330;
                        break;
                    case "15 Minute":
                        _IntervalIndex = 15;
                        endTime = 2345;
                        break;
                    case "10 Minute":
                        _IntervalIndex = 10;
                        endTime = 2350;
                        break;
                    case "5 Minute":
                        _IntervalIndex = 5;
                        endTime = 2355;
                        break;
                }

                // Example: a 14:15 start with 15-minute intervals gives endTime 1515, so the rows
                // are 1415, 1430, 1445, 1500 and 1515.
                if (this.StationDataManager.CurrentCount.Duration.ToString() == "One Hour")
                {
                    endTime = _StartHour + 100;
                }

                // Builds the same HHMM value as _StartHour, padding single-digit minutes: 07:05
                // gives "7"+"0"+"5" = 705, and 14:30 gives 1430.
                var indexDate = _StartDate;
                int indexHour = 0;
                if (_StartDate.Minute < 10)
                {
                    indexHour = int.Parse(_StartDate.Hour.ToString() + "0" + _StartDate.Minute);
                }
                else
                {
                    indexHour = int.Parse(_StartDate.Hour.ToString() + _StartDate.Minute);
                }
                // The last day of a multi-day count ends at this start slot instead of endTime.
                var indexHourSave = indexHour;

                using (var dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetStationCountDetailByHour", "@StationID", _StationID, "@StationCountID", _StationCountID))
                {

                    DBCounts[] dbCounts = new DBCounts[dt.Rows.Count];
                    var j = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        dbCounts[j] = new DBCounts(dr);
                        j++;
                    }

                    // j is a cursor that only moves forward through dbCounts, so stored rows line
                    // up with slots only when they arrive in date and time order.
                    j = 0;

                    // Trace for a 24 Hour count starting 08:00 at 1 Hour intervals: day one gives
                    // 800 through 2300, which is 16 rows. On day two indexDate equals endDateSpan,
                    // so endTime becomes 800, giving 0 through 800, which is 9 rows. That is 25
                    // rows in all.
                    while (indexDate <= endDateSpan)
                    {
                        while (indexHour <= endTime)
                        {
                            // Once all stored rows are used, every remaining slot is added with a
                            // count of zero.
                            if (j == dt.Rows.Count)
                            {
                                Grid_Add(indexDate, ref indexHour, 0, _IntervalCode, _IntervalIndex, 0);
                                continue;
                            }
                            // CountDate is date-only while indexDate still carries the start time.
                            // A stored row on a later day therefore compares greater here, and the
                            // current slot is added as zero.
                            if (dbCounts[j].CountDate > indexDate)
                            {
                                Grid_Add(indexDate, ref indexHour, 0, _IntervalCode, _IntervalIndex, 0);
                                continue;
                            }
                            if (dbCounts[j].CountDate == indexDate.Date)
                            {
                                // Description holds the slot time as text, e.g. "0730" parses to
                                // 730. A later stored time leaves a gap, an equal one fills the
                                // slot, and an earlier one is skipped without adding a row.
                                if (int.Parse(dbCounts[j].Description) > indexHour)
                                {
                                    Grid_Add(indexDate, ref indexHour, 0, _IntervalCode, _IntervalIndex, 0);
                                    continue;
                                }
                                else if (int.Parse(dbCounts[j].Description) == indexHour)
                                {
                                    Grid_Add(indexDate, ref indexHour, dbCounts[j].TrafficCount, _IntervalCode, _IntervalIndex, dbCounts[j].HrsCode);
                                    j++;
                                    continue;
                                }
                                else
                                {
                                    j++;
                                    continue;
                                }
                            }
                            // A stored row from an earlier date than indexDate is skipped.
                            j++;
                            continue;
                        }

                        // if interval of count is 2 Hours and the count started on an odd hour, the next day needs to start at 100 (01:00), otherwise 0 (00:00)
                        if ((_IntervalIndex == 200) && (_StartDate.Hour % 2 > 0))
                        {
                            indexHour = 100;
                        }
                        else
                        {
                            indexHour = 0;
                        }

                        // Both dates keep the same time of day, so equality marks the final day.
                        // The next increment passes endDateSpan and ends the outer loop.
                        indexDate = indexDate.AddDays(1d);

                        if (indexDate == endDateSpan)
                        {
                            endTime = indexHourSave;
                        }
                    }
                }

                // Repaints the grid after the rows have been added.
                _CountDetailDataGridView.Refresh();
                _Save.Enabled = true;
            }
        }

        /// <summary>
        /// Returns false for empty text and for negative numbers. Zero is accepted.
        /// </summary>
        private bool _CountDetailDataGridViewValidate(int _ColumnIndex, int _RowIndex, string _Count)
        {

            bool ValidFormat = true;

            if (string.IsNullOrEmpty(_Count))
            {
                ValidFormat = false;
            }
            else
            {
                int counter = Convert.ToInt32(_Count);
                if (!IsNumeric(_Count) || counter < 0)
                {
                    ValidFormat = false;
                }
            }

            return ValidFormat;
        }

        private bool IsNumeric(string value)
        {
            int result = 0;
            return int.TryParse(value, out result);
        }

        /// <summary>
        /// Adds one row, then moves indexHour to the next slot. A stored hrsCode is used as is; a
        /// zero hrsCode makes GetHoursCode look one up.
        /// </summary>
        private void Grid_Add(DateTime indexDate, ref int indexHour, int trafficCount, int _intervalCode, int _intervalIndex, int hrsCode)
        {
            try
            {
                //Add rows to Grid
                if (hrsCode == 0)
                {
                    this._CountDetailDataGridView.Rows.Add(indexDate, ConvertValueTo4Digits(indexHour), trafficCount, GetHoursCode(indexHour, _intervalCode));
                }
                else
                {
                    this._CountDetailDataGridView.Rows.Add(indexDate, ConvertValueTo4Digits(indexHour), trafficCount, hrsCode);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            indexHour = indexHour + _intervalIndex;
            // When the minutes reach 60, adding 40 rolls over to the next hour: 745 + 15 = 760
            // becomes 800, and 45 + 15 = 60 becomes 100. Two-hour steps of 200 never reach 60.
            if ((indexHour.ToString().Length == 4 && indexHour.ToString().Substring(2, 2) == "60") || (indexHour.ToString().Length == 3 && indexHour.ToString().Substring(1, 2) == "60") || (indexHour.ToString().Length == 2 && indexHour.ToString().Substring(0, 2) == "60"))
            {
                indexHour = indexHour + 40;
            }
        }

        /// <summary>
        /// Left-pads an HHMM value to four digits, e.g. 5 gives "0005" and 730 gives "0730".
        /// </summary>
        private string ConvertValueTo4Digits(int value)
        {
            string textValue = "";

            if (value == 0)
            {
                textValue = "0000";
            }
            else if (value < 10)
            {
                textValue = "000" + value;
            }
            else if (value < 100)
            {
                textValue = "00" + value;
            }
            else if (value < 1000)
            {
                textValue = "0" + value;
            }
            else
            {
                textValue = value.ToString();
            }

            return textValue;
        }

        /// <summary>
        /// Runs one query for each slot that has no stored code. It returns 0 when no row matches.
        /// </summary>
        private int GetHoursCode(int value, int intervalCode)
        {
            var hrsCode = 0;

            using (var dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetzlkHoursCode", "@RS_IntervalCode", intervalCode, "@StartHour", ConvertValueTo4Digits(value)))
            {
                if (dt.Rows.Count > 0)
                {
                    hrsCode = (Int16)dt.Rows[0]["Code"];
                }
            }

            return hrsCode;
        }

        /// <summary>
        /// One stored detail row from TCOUNT_GetStationCountDetailByHour, copied out so that
        /// PopulateData can walk the rows by index.
        /// </summary>
        private struct DBCounts
        {
            public DateTime CountDate;
            public string Description;
            public int TrafficCount;
            public int HrsCode;

            public DBCounts(DataRow R)
            {
                // Truncated to the date so it can be compared with indexDate.Date in PopulateData.
                CountDate = DateTime.Parse(R["CountDate"].ToString()).Date;
                Description = (string)R["Description"];
                TrafficCount = (int)R["TrafficCount"];
                // The Code column is read as Int16 and widened to int.
                HrsCode = (Int16)R["Code"];
            }
        }

        /// <summary>
        /// Disposes the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The header text spans the top row, the grid fills the middle row, and
        /// the Zero All Counts, Save and Cancel buttons share the bottom row. The grid has
        /// CausesValidation off, row adding and deleting disabled, and the Code column hidden.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StationCountDetailForm));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this._DeleteAll = new Button();
            this._CountDetailDataGridView = new DataGridView();
            this._CountsForLabel = new TextBox();
            this._Save = new Button();
            this._Cancel = new Button();
            this.Date = new DataGridCalendarColumn();
            this.Hour = new DataGridViewTextBoxColumn();
            this.Count = new DataGridViewTextBoxColumn();
            this.Code = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)this._CountDetailDataGridView).BeginInit();
            this.SuspendLayout();

            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(346, 694);
            this.tableLayoutPanel1.TabIndex = 11;

            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this._DeleteAll, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this._CountDetailDataGridView, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._CountsForLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._Save, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this._Cancel, 2, 2);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 95.90909F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 4.090909F));
            this.tableLayoutPanel2.Size = new Size(340, 688);
            this.tableLayoutPanel2.TabIndex = 10;

            this._DeleteAll.ImageAlign = ContentAlignment.MiddleLeft;
            this._DeleteAll.Location = new Point(3, 663);
            this._DeleteAll.Name = "_DeleteAll";
            this._DeleteAll.Size = new Size(106, 22);
            this._DeleteAll.TabIndex = 8;
            this._DeleteAll.Text = "Zero All Counts";
            this._DeleteAll.TextAlign = ContentAlignment.MiddleRight;
            this._DeleteAll.UseVisualStyleBackColor = true;
            this._DeleteAll.Click += new System.EventHandler(this._DeleteAll_Click);

            this._CountDetailDataGridView.AllowUserToAddRows = false;
            this._CountDetailDataGridView.AllowUserToDeleteRows = false;
            this._CountDetailDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
            this._CountDetailDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this._CountDetailDataGridView.CausesValidation = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this._CountDetailDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._CountDetailDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._CountDetailDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            this.Date,
            this.Hour,
            this.Count,
            this.Code});
            this.tableLayoutPanel2.SetColumnSpan(this._CountDetailDataGridView, 3);
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this._CountDetailDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this._CountDetailDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            this._CountDetailDataGridView.Location = new Point(3, 31);
            this._CountDetailDataGridView.MultiSelect = false;
            this._CountDetailDataGridView.Name = "_CountDetailDataGridView";
            this._CountDetailDataGridView.RowHeadersWidth = 4;
            this._CountDetailDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this._CountDetailDataGridView.ShowCellToolTips = false;
            this._CountDetailDataGridView.Size = new Size(334, 626);
            this._CountDetailDataGridView.TabIndex = 13;

            this._CountsForLabel.BackColor = SystemColors.Menu;
            this._CountsForLabel.BorderStyle = BorderStyle.None;
            this.tableLayoutPanel2.SetColumnSpan(this._CountsForLabel, 3);
            this._CountsForLabel.Enabled = false;
            this._CountsForLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._CountsForLabel.Location = new Point(0, 0);
            this._CountsForLabel.Margin = new Padding(0);
            this._CountsForLabel.MaxLength = 200;
            this._CountsForLabel.Multiline = true;
            this._CountsForLabel.Name = "_CountsForLabel";
            this._CountsForLabel.Size = new Size(334, 28);
            this._CountsForLabel.TabIndex = 16;
            this._CountsForLabel.Text = "Duration/Interval/StartDate";
            this._CountsForLabel.TextAlign = HorizontalAlignment.Center;

            this._Save.ImageAlign = ContentAlignment.MiddleLeft;
            this._Save.Location = new Point(195, 663);
            this._Save.Name = "_Save";
            this._Save.Size = new Size(67, 22);
            this._Save.TabIndex = 9;
            this._Save.Text = "Save";
            this._Save.TextAlign = ContentAlignment.MiddleRight;
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);

            this._Cancel.ImageAlign = ContentAlignment.MiddleLeft;
            this._Cancel.Location = new Point(268, 663);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Size = new Size(69, 22);
            this._Cancel.TabIndex = 10;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = ContentAlignment.MiddleRight;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            this.Date.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.Date.HeaderText = "Date";
            this.Date.Name = "Date";
            this.Date.ToolTipText = "date of count";
            this.Hour.HeaderText = "Hour";
            this.Hour.Name = "Hour";
            this.Hour.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Hour.ToolTipText = "military time ";
            this.Count.HeaderText = "Count";
            this.Count.MaxInputLength = 10;
            this.Count.Name = "Count";
            this.Count.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Count.ToolTipText = "traffic count";
            this.Code.HeaderText = "Hrs Code";
            this.Code.Name = "Code";
            this.Code.Visible = false;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(346, 694);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.Name = "StationCountDetailForm";
            this.Text = "Add/Edit Traffic Counts";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)this._CountDetailDataGridView).EndInit();
            this.ResumeLayout(false);
        }
    }
}
