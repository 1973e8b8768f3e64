/*
 * Lets the user pick two date ranges, A and B, and shows how many distinct road segments have
 * history rows in each. The constructor takes a six-element array: elements 0 to 3 are A-from,
 * A-to, B-from and B-to, and elements 4 and 5 bound every picker. On load, and again after picker
 * changes through a delayed handler, the form counts segments from a cached copy of ROAD_History.
 * When OK passes validation, the chosen dates are written back into the same array the caller
 * passed in, so the caller reads its results from its own array after DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    public class RtgHistoryComparisonDateRangesForm : RSLDCBaseForm
    {
        #region Fields

        /// <summary>
        /// Filled on the first UpdateSegmentCount call and reused after that. Every count
        /// overwrites its RowFilter, so the view keeps whatever filter was applied last.
        /// </summary>
        DataView _Ratings;
        /// <summary>
        /// The caller's array. Its elements 0 to 3 are overwritten only on a successful OK.
        /// </summary>
        DateTime[] _Dates;

        /// <summary>
        /// Distinct segment counts from the last update of each range. Each stays 0 until its range
        /// is counted, and ValidateDates rejects a zero count.
        /// </summary>
        int _CountA;
        int _CountB;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private TableLayoutPanel _TableLayoutPanelRangeA;
        private Label _LabelFromA;
        private Label _LabelToA;
        private DateTimePicker _FromADateTimePicker;
        private DateTimePicker _ToADateTimePicker;
        private TextBox _SegmentsFoundATextBox;
        private TableLayoutPanel _TableLayoutPanelRangeB;
        private Label label1;
        private Label label2;
        private DateTimePicker _ToBDateTimePicker;
        private DateTimePicker _FromBDateTimePicker;
        private TextBox _SegmentsFoundBTextBox;
        private TableLayoutPanel _TableLayoutPanelButtons;
        private Label _ValidDatesLabel;
        private Button _OKButton;
        private Button _CancelButton;
        private Label _LabelDateRangeA;
        private Label _LabelDateRangeB;

        #endregion


        #region Constructors/Disposal

        /// <summary>
        /// The dates array must hold at least six elements, because indexes 0 to 5 are read.
        /// </summary>
        public RtgHistoryComparisonDateRangesForm(DateTime[] dates) : base()
        {
            InitializeComponent();

            _OKButton.Image = Shared.Properties.Resources.accept;
            _CancelButton.Image = Shared.Properties.Resources.cancel;

            _FromADateTimePicker.Value = dates[0];
            _ToADateTimePicker.Value = dates[1];

            _FromBDateTimePicker.Value = dates[2];
            _ToBDateTimePicker.Value = dates[3];

            _FromADateTimePicker.MinDate =
                _ToADateTimePicker.MinDate =
                _FromBDateTimePicker.MinDate =
                _ToBDateTimePicker.MinDate = dates[4];

            _FromADateTimePicker.MaxDate =
                _ToADateTimePicker.MaxDate =
                _FromBDateTimePicker.MaxDate =
                _ToBDateTimePicker.MaxDate = dates[5];

            _ValidDatesLabel.Text = String.Format("Valid Dates: {0} to {1}", dates[4].Date.ToShortDateString(), dates[5].Date.ToShortDateString());
            // The reference is kept so the OK handler can write the user's choices back to the
            // caller.
            _Dates = dates;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        #region Methods

        /// <summary>
        /// If the two-argument DelayedEvent call returns true, the handler stops here. Otherwise it
        /// schedules the lambda on the current synchronization context with a delay argument of
        /// 500.
        /// </summary>
        private void _DateRange_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if ((IsDisposed) || (Disposing))
                    return;

                const string eventName = "DateRangeValueChanged";

                if (DelayedEventHandler.DelayedEvent(this, eventName))
                    return;

                DelayedEventHandler.DelayedEvent(this, eventName, SynchronizationContext.Current, 500,
                    () =>
                    {
                        // The form may have been closed before the scheduled action runs, so this
                        // check is repeated inside the lambda.
                        if ((IsDisposed) || (Disposing))
                            return;

                        // The sender is the picker from the event that scheduled this action.
                        var dateTimePicker = sender as DateTimePicker;

                        if (dateTimePicker == null)
                            return;

                        string whichRange = String.Empty;

                        // The range is chosen from the picker's name. For example,
                        // "_ToBDateTimePicker" contains "ToB", so it gives "B". A name that
                        // matches neither leaves the string empty, and UpdateSegmentCount then
                        // updates no count.
                        if (dateTimePicker.Name.Contains("FromA") || dateTimePicker.Name.Contains("ToA"))
                            whichRange = "A";
                        else if (dateTimePicker.Name.Contains("FromB") || dateTimePicker.Name.Contains("ToB"))
                            whichRange = "B";

                        UpdateSegmentCount(whichRange);
                    });
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// The argument "AB" contains both letters, so both counts are filled before the user edits
        /// anything. If that fails, the pickers and OK are disabled and the dialog can only be
        /// cancelled.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                UpdateSegmentCount("AB");
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);

                _OKButton.Enabled = false;

                _FromADateTimePicker.Enabled = false;
                _ToADateTimePicker.Enabled = false;
                _FromBDateTimePicker.Enabled = false;
                _ToBDateTimePicker.Enabled = false;
            }
        }

        /// <summary>
        /// Only the date part of each picker value is stored; the time of day is dropped.
        /// </summary>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateDates() == false)
                    return;

                // Update User's Dates
                _Dates[0] = _FromADateTimePicker.Value.Date;
                _Dates[1] = _ToADateTimePicker.Value.Date;

                _Dates[2] = _FromBDateTimePicker.Value.Date;
                _Dates[3] = _ToBDateTimePicker.Value.Date;

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Each letter is tested with Contains, so "AB" refreshes both ranges and "A" refreshes
        /// only range A.
        /// </summary>
        private void UpdateSegmentCount(string whichRange)
        {
            // The query runs once for each form instance. Later calls only change the view's
            // filter.
            if (_Ratings == null)
                _Ratings = new DataView(DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT SegmentID, RSMDate FROM dbo.ROAD_History", null));

            if (whichRange.Contains("A"))
            {
                _CountA = UpdateSegmentCount_GetSegmentCount(_FromADateTimePicker.Value.Date, _ToADateTimePicker.Value.Date);
                _SegmentsFoundATextBox.Text = String.Format("{0} segments in Range A", _CountA);
            }

            if (whichRange.Contains("B"))
            {
                _CountB = UpdateSegmentCount_GetSegmentCount(_FromBDateTimePicker.Value.Date, _ToBDateTimePicker.Value.Date);
                _SegmentsFoundBTextBox.Text = String.Format("{0} segments in Range B", _CountB);
            }
        }

        private int UpdateSegmentCount_GetSegmentCount(DateTime dateFrom, DateTime dateTo)
        {
            // Both bounds are inclusive, and the dates are written with the invariant culture in
            // DataView's #...# literal form. For example, 2020-03-05 to 2020-06-30 gives
            // "RSMDate>=#2020/03/05# AND RSMDate<=#2020/06/30#". The upper bound is midnight, so
            // an RSMDate later on that last day falls outside.
            _Ratings.RowFilter = String.Format("RSMDate>=#{0}# AND RSMDate<=#{1}#", dateFrom.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture), dateTo.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));

            // This line only writes diagnostic output; it does not change the filter.
            Trace.WriteLine("Rowfilter: " + String.Format("RSMDate BETWEEN #{0}# AND #{1}#", dateFrom.ToString("yyyy/MM/dd"), dateTo.ToString("yyyy/MM/dd")), typeof(RtgHistoryComparisonDateRangesForm).Name);

            // ToTable copies the filtered rows, and Distinct on SegmentID counts a segment once
            // however many ratings it has in the range.
            return _Ratings.ToTable()
                            .AsEnumerable().Select(r => r["SegmentID"])
                            .Distinct().Count();
        }

        /// <summary>
        /// The checks run in order, and the first one that fails shows a message, focuses the
        /// related picker and returns false. Range A must end strictly before range B begins. For
        /// example, A ending on 2020-06-30 and B starting on 2020-06-30 is rejected as an overlap.
        /// </summary>
        private bool ValidateDates()
        {
            if (_FromADateTimePicker.Value > _ToADateTimePicker.Value)
            {
                MessageBox.Show(this, "Date Range A is invalid." + Environment.NewLine +
                    "To Date must be equal or greater than From Date.",
                    "Invalid Date Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _FromADateTimePicker.Focus();

                return false;
            }

            if (_FromBDateTimePicker.Value > _ToBDateTimePicker.Value)
            {
                MessageBox.Show(this, "Date Range B is invalid." + Environment.NewLine +
                    "To Date must be equal or greater than From Date.",
                    "Invalid Date Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _FromBDateTimePicker.Focus();

                return false;
            }

            if (_FromADateTimePicker.Value > _FromBDateTimePicker.Value)
            {
                MessageBox.Show(this, "Date Range A is invalid." + Environment.NewLine +
                    "Date Range A must be prior to Date Range B.",
                    "Invalid Date Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _FromADateTimePicker.Focus();

                return false;
            }

            if (_ToADateTimePicker.Value >= _FromBDateTimePicker.Value)
            {
                MessageBox.Show(this, "Date Range A is invalid." + Environment.NewLine +
                    "Date Range A cannot overlap Date Range B.",
                    "Invalid Date Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _ToADateTimePicker.Focus();

                return false;
            }

            // These counts are the ones from the last UpdateSegmentCount run for each range.
            if (_CountA == 0)
            {
                MessageBox.Show(this, "Date Range A will include no road segments for the report.",
                    "Invalid Date Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _FromADateTimePicker.Focus();

                return false;
            }

            if (_CountB == 0)
            {
                MessageBox.Show(this, "Date Range B will include no road segments for the report.",
                    "Invalid Date Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _FromBDateTimePicker.Focus();

                return false;
            }

            return true;
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Each of the four pickers' ValueChanged events is wired to _DateRange_ValueChanged, and
        /// Load to Form_Load. The Cancel button sets DialogResult.Cancel and is the form's
        /// CancelButton, so Esc also cancels.
        /// </summary>
        private void InitializeComponent()
        {
            _TableLayoutPanel = new TableLayoutPanel();
            _TableLayoutPanelRangeA = new TableLayoutPanel();
            _LabelFromA = new Label();
            _LabelToA = new Label();
            _FromADateTimePicker = new DateTimePicker();
            _ToADateTimePicker = new DateTimePicker();
            _SegmentsFoundATextBox = new TextBox();
            _TableLayoutPanelRangeB = new TableLayoutPanel();
            label1 = new Label();
            label2 = new Label();
            _ToBDateTimePicker = new DateTimePicker();
            _FromBDateTimePicker = new DateTimePicker();
            _SegmentsFoundBTextBox = new TextBox();
            _TableLayoutPanelButtons = new TableLayoutPanel();
            _ValidDatesLabel = new Label();
            _OKButton = new Button();
            _CancelButton = new Button();
            _LabelDateRangeA = new Label();
            _LabelDateRangeB = new Label();
            _TableLayoutPanel.SuspendLayout();
            _TableLayoutPanelRangeA.SuspendLayout();
            _TableLayoutPanelRangeB.SuspendLayout();
            _TableLayoutPanelButtons.SuspendLayout();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.AutoSize = true;
            _TableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _TableLayoutPanel.BackColor = SystemColors.ActiveCaption;
            _TableLayoutPanel.ColumnCount = 2;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanel.Controls.Add(_TableLayoutPanelRangeA, 0, 1);
            _TableLayoutPanel.Controls.Add(_TableLayoutPanelRangeB, 1, 1);
            _TableLayoutPanel.Controls.Add(_TableLayoutPanelButtons, 0, 2);
            _TableLayoutPanel.Controls.Add(_LabelDateRangeA, 0, 0);
            _TableLayoutPanel.Controls.Add(_LabelDateRangeB, 1, 0);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Location = new Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 3;
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.RowStyles.Add(new RowStyle());
            _TableLayoutPanel.Size = new Size(642, 224);
            _TableLayoutPanel.TabIndex = 0;
            // 
            // _TableLayoutPanelRangeA
            // 
            _TableLayoutPanelRangeA.AutoSize = true;
            _TableLayoutPanelRangeA.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelRangeA.BackColor = SystemColors.Control;
            _TableLayoutPanelRangeA.ColumnCount = 2;
            _TableLayoutPanelRangeA.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelRangeA.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelRangeA.Controls.Add(_LabelFromA, 0, 0);
            _TableLayoutPanelRangeA.Controls.Add(_LabelToA, 1, 0);
            _TableLayoutPanelRangeA.Controls.Add(_FromADateTimePicker, 0, 1);
            _TableLayoutPanelRangeA.Controls.Add(_ToADateTimePicker, 1, 1);
            _TableLayoutPanelRangeA.Controls.Add(_SegmentsFoundATextBox, 0, 2);
            _TableLayoutPanelRangeA.Dock = DockStyle.Fill;
            _TableLayoutPanelRangeA.Location = new Point(3, 19);
            _TableLayoutPanelRangeA.Name = "_TableLayoutPanelRangeA";
            _TableLayoutPanelRangeA.RowCount = 3;
            _TableLayoutPanelRangeA.RowStyles.Add(new RowStyle());
            _TableLayoutPanelRangeA.RowStyles.Add(new RowStyle());
            _TableLayoutPanelRangeA.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            _TableLayoutPanelRangeA.Size = new Size(244, 65);
            _TableLayoutPanelRangeA.TabIndex = 0;
            // 
            // _LabelFromA
            // 
            _LabelFromA.AutoSize = true;
            _LabelFromA.Location = new Point(3, 0);
            _LabelFromA.Name = "_LabelFromA";
            _LabelFromA.Size = new Size(33, 13);
            _LabelFromA.TabIndex = 0;
            _LabelFromA.Text = "From:";
            // 
            // _LabelToA
            // 
            _LabelToA.AutoSize = true;
            _LabelToA.Location = new Point(122, 0);
            _LabelToA.Name = "_LabelToA";
            _LabelToA.Size = new Size(23, 13);
            _LabelToA.TabIndex = 1;
            _LabelToA.Text = "To:";
            // 
            // _FromADateTimePicker
            // 
            _FromADateTimePicker.Format = DateTimePickerFormat.Short;
            _FromADateTimePicker.Location = new Point(3, 16);
            _FromADateTimePicker.Name = "_FromADateTimePicker";
            _FromADateTimePicker.Size = new Size(113, 20);
            _FromADateTimePicker.TabIndex = 1;
            _FromADateTimePicker.ValueChanged += new EventHandler(_DateRange_ValueChanged);
            // 
            // _ToADateTimePicker
            // 
            _ToADateTimePicker.Format = DateTimePickerFormat.Short;
            _ToADateTimePicker.Location = new Point(122, 16);
            _ToADateTimePicker.Name = "_ToADateTimePicker";
            _ToADateTimePicker.Size = new Size(104, 20);
            _ToADateTimePicker.TabIndex = 2;
            _ToADateTimePicker.ValueChanged += new EventHandler(_DateRange_ValueChanged);
            // 
            // _SegmentsFoundATextBox
            // 
            _TableLayoutPanelRangeA.SetColumnSpan(_SegmentsFoundATextBox, 2);
            _SegmentsFoundATextBox.Location = new Point(3, 42);
            _SegmentsFoundATextBox.Name = "_SegmentsFoundATextBox";
            _SegmentsFoundATextBox.ReadOnly = true;
            _SegmentsFoundATextBox.Size = new Size(238, 20);
            _SegmentsFoundATextBox.TabIndex = 4;
            _SegmentsFoundATextBox.TabStop = false;
            // 
            // _TableLayoutPanelRangeB
            // 
            _TableLayoutPanelRangeB.AutoSize = true;
            _TableLayoutPanelRangeB.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelRangeB.BackColor = SystemColors.Control;
            _TableLayoutPanelRangeB.ColumnCount = 2;
            _TableLayoutPanelRangeB.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelRangeB.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelRangeB.Controls.Add(label1, 0, 0);
            _TableLayoutPanelRangeB.Controls.Add(label2, 1, 0);
            _TableLayoutPanelRangeB.Controls.Add(_ToBDateTimePicker, 1, 1);
            _TableLayoutPanelRangeB.Controls.Add(_FromBDateTimePicker, 0, 1);
            _TableLayoutPanelRangeB.Controls.Add(_SegmentsFoundBTextBox, 0, 2);
            _TableLayoutPanelRangeB.Dock = DockStyle.Fill;
            _TableLayoutPanelRangeB.Location = new Point(253, 19);
            _TableLayoutPanelRangeB.Name = "_TableLayoutPanelRangeB";
            _TableLayoutPanelRangeB.RowCount = 3;
            _TableLayoutPanelRangeB.RowStyles.Add(new RowStyle());
            _TableLayoutPanelRangeB.RowStyles.Add(new RowStyle());
            _TableLayoutPanelRangeB.RowStyles.Add(new RowStyle());
            _TableLayoutPanelRangeB.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            _TableLayoutPanelRangeB.Size = new Size(386, 65);
            _TableLayoutPanelRangeB.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(33, 13);
            label1.TabIndex = 5;
            label1.Text = "From:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(113, 0);
            label2.Name = "label2";
            label2.Size = new Size(23, 13);
            label2.TabIndex = 6;
            label2.Text = "To:";
            // 
            // _ToBDateTimePicker
            // 
            _ToBDateTimePicker.Format = DateTimePickerFormat.Short;
            _ToBDateTimePicker.Location = new Point(113, 16);
            _ToBDateTimePicker.Name = "_ToBDateTimePicker";
            _ToBDateTimePicker.Size = new Size(113, 20);
            _ToBDateTimePicker.TabIndex = 4;
            _ToBDateTimePicker.ValueChanged += new EventHandler(_DateRange_ValueChanged);
            // 
            // _FromBDateTimePicker
            // 
            _FromBDateTimePicker.Format = DateTimePickerFormat.Short;
            _FromBDateTimePicker.Location = new Point(3, 16);
            _FromBDateTimePicker.Name = "_FromBDateTimePicker";
            _FromBDateTimePicker.Size = new Size(104, 20);
            _FromBDateTimePicker.TabIndex = 3;
            _FromBDateTimePicker.ValueChanged += new EventHandler(_DateRange_ValueChanged);
            // 
            // _SegmentsFoundBTextBox
            // 
            _TableLayoutPanelRangeB.SetColumnSpan(_SegmentsFoundBTextBox, 2);
            _SegmentsFoundBTextBox.Location = new Point(3, 42);
            _SegmentsFoundBTextBox.Name = "_SegmentsFoundBTextBox";
            _SegmentsFoundBTextBox.ReadOnly = true;
            _SegmentsFoundBTextBox.Size = new Size(238, 20);
            _SegmentsFoundBTextBox.TabIndex = 9;
            _SegmentsFoundBTextBox.TabStop = false;
            // 
            // _TableLayoutPanelButtons
            // 
            _TableLayoutPanelButtons.AutoSize = true;
            _TableLayoutPanelButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelButtons.BackColor = SystemColors.Control;
            _TableLayoutPanelButtons.ColumnCount = 4;
            _TableLayoutPanel.SetColumnSpan(_TableLayoutPanelButtons, 2);
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelButtons.Controls.Add(_ValidDatesLabel, 0, 0);
            _TableLayoutPanelButtons.Controls.Add(_OKButton, 2, 0);
            _TableLayoutPanelButtons.Controls.Add(_CancelButton, 3, 0);
            _TableLayoutPanelButtons.Dock = DockStyle.Fill;
            _TableLayoutPanelButtons.Location = new Point(3, 90);
            _TableLayoutPanelButtons.Name = "_TableLayoutPanelButtons";
            _TableLayoutPanelButtons.RowCount = 1;
            _TableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _TableLayoutPanelButtons.Size = new Size(636, 131);
            _TableLayoutPanelButtons.TabIndex = 2;
            // 
            // _ValidDatesLabel
            // 
            _ValidDatesLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _ValidDatesLabel.AutoSize = true;
            _ValidDatesLabel.Location = new Point(3, 118);
            _ValidDatesLabel.Name = "_ValidDatesLabel";
            _ValidDatesLabel.Size = new Size(182, 13);
            _ValidDatesLabel.TabIndex = 0;
            _ValidDatesLabel.Text = "Valid Dates: m/dd/yyyy to m/dd/yyyy";
            // 
            // _OKButton
            // 
            _OKButton.AutoSize = true;
            _OKButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _OKButton.Location = new Point(483, 3);
            _OKButton.MinimumSize = new Size(72, 29);
            _OKButton.Name = "_OKButton";
            _OKButton.Padding = new Padding(3);
            _OKButton.Size = new Size(72, 29);
            _OKButton.TabIndex = 5;
            _OKButton.Text = "OK";
            _OKButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _OKButton.UseVisualStyleBackColor = true;
            _OKButton.Click += new EventHandler(_OKButton_Click);
            // 
            // _CancelButton
            // 
            _CancelButton.AutoSize = true;
            _CancelButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.Location = new Point(561, 3);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Padding = new Padding(3);
            _CancelButton.Size = new Size(72, 29);
            _CancelButton.TabIndex = 6;
            _CancelButton.Text = "Cancel";
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            // 
            // _LabelDateRangeA
            // 
            _LabelDateRangeA.Anchor = AnchorStyles.Top;
            _LabelDateRangeA.AutoSize = true;
            _LabelDateRangeA.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _LabelDateRangeA.Location = new Point(79, 3);
            _LabelDateRangeA.Margin = new Padding(3, 3, 3, 0);
            _LabelDateRangeA.Name = "_LabelDateRangeA";
            _LabelDateRangeA.Size = new Size(91, 13);
            _LabelDateRangeA.TabIndex = 3;
            _LabelDateRangeA.Text = "Date Range A:";
            // 
            // _LabelDateRangeB
            // 
            _LabelDateRangeB.Anchor = AnchorStyles.Top;
            _LabelDateRangeB.AutoSize = true;
            _LabelDateRangeB.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _LabelDateRangeB.Location = new Point(400, 3);
            _LabelDateRangeB.Margin = new Padding(3, 3, 3, 0);
            _LabelDateRangeB.Name = "_LabelDateRangeB";
            _LabelDateRangeB.Size = new Size(91, 13);
            _LabelDateRangeB.TabIndex = 4;
            _LabelDateRangeB.Text = "Date Range B:";
            // 
            // RtgHistoryComparisonDateRangesForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = _CancelButton;
            ClientSize = new Size(642, 224);
            Controls.Add(_TableLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = Properties.Resources.scheduled_maint_icon;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RtgHistoryComparisonDateRangesForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Date Ranges";
            Load += new EventHandler(Form_Load);
            _TableLayoutPanel.ResumeLayout(false);
            _TableLayoutPanel.PerformLayout();
            _TableLayoutPanelRangeA.ResumeLayout(false);
            _TableLayoutPanelRangeA.PerformLayout();
            _TableLayoutPanelRangeB.ResumeLayout(false);
            _TableLayoutPanelRangeB.PerformLayout();
            _TableLayoutPanelButtons.ResumeLayout(false);
            _TableLayoutPanelButtons.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

    }
}
