/*
 * Runs a modal dialog that adds a new summary count to the current station. The count is created
 * when the form loads, filled with defaults and edited through a property grid. While the dialog
 * is open, the station data manager's current count points at the new count; the previous current
 * count is kept so it can be put back. Save rounds the start time to the chosen interval and
 * rejects duplicates through a stored procedure. Only then does it commit the edit and record the
 * duration and interval for next time. Cancel, or any other close without Save, deletes the new
 * count and restores the previous current count.
 */
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.TrafficCount.OM;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using System.Data.SqlClient;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.TrafficCount;

internal class DetailCountAddForm : RSLDCBaseForm
{
    /// <summary>
    /// The count being created. It is set in PopulatePropertyGrid and set back to null once it has
    /// been deleted, so that FormClosing does not delete it a second time.
    /// </summary>
    private StationSummaryCount _Count;
    /// <summary>
    /// The station's current count from before the dialog replaced it. It is restored whenever the
    /// new count is discarded.
    /// </summary>
    private StationSummaryCount _OldCount;
    /// <summary>
    /// Supplies the default duration and interval in SetDefaultValues and receives the chosen ones
    /// after a successful save.
    /// </summary>
    private TrafficCountModuleSettings _Settings;
    /// <summary>
    /// Background colour that marks required rows in the grid.
    /// </summary>
    private readonly Color RequiredFldColor = Color.LightGoldenrodYellow;
    private IContainer components;
    private PropertyGrid _SmartPropertyGrid;
    private Button _CancelButton;
    private Button _SaveButton;
    private TableLayoutPanel tableLayoutPanel1;
    private FlowLayoutPanel flowLayoutPanel1;
    private StationDataManager StationDataManager { get; set; }

    /// <summary>
    /// Shows the dialog for adding a detail count to the current station.
    /// </summary>
    /// <param name="stationDataManager">The station data manager.</param>
    /// <returns>True if the count was saved.</returns>
    public static bool AddDetailCount(StationDataManager stationDataManager)
    {
        var retVal = false;
        using (var dialog = new DetailCountAddForm(stationDataManager))
        {
            // The result is OK only when the Save handler sets it, so this returns true only after
            // validation passed and the edit was committed.
            retVal = dialog.ShowDialog(ActiveForm) == DialogResult.OK;
        }
        return retVal;
    }

    private DetailCountAddForm(StationDataManager stationDataManager)
    {
        InitializeComponent();

        //Image Buttons
        _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
        _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

        _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
        StationDataManager = stationDataManager;
        Text = @"Add Count Details";
        _SaveButton.Text = @"Save and Add Details";
        _SaveButton.Image = Properties.Resources.SaveAdd_16;
        // A direct cast, so the module manager's settings must be a TrafficCountModuleSettings or
        // construction throws.
        _Settings = (TrafficCountModuleSettings)stationDataManager.ModuleManager.Settings;
    }

    private void _CancelButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Deletes the count that Load created and restores the earlier current count. _Count
            // is then nulled before Close, because Close raises FormClosing, which would otherwise
            // try to delete the same count again.
            _Count.Delete();
            this.StationDataManager.CurrentCount = _OldCount;
            _Count = null;
            DialogResult = DialogResult.Cancel;
            Close();
        }
        catch (Exception ex)
        {
            CommonUtils.DisplayException(ex, this);
        }
    }

    /// <summary>
    /// Raised on every close. After Save the result is OK, and after Cancel _Count is already null,
    /// so in both cases this returns early; only closes from elsewhere, such as the title bar, get
    /// here.
    /// </summary>
    private void DetailCountAddForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Closing without saving, other than through Cancel, also removes the count created on load.
        if (DialogResult == DialogResult.OK || _Count == null)
            return;
        try
        {
            _Count.Delete();
            this.StationDataManager.CurrentCount = _OldCount;
            _Count = null;
        }
        catch (Exception ex)
        {
            CommonUtils.DisplayException(ex, this);
        }
    }

    /// <summary>
    /// The count and the grid are built here rather than in the constructor. A failure is shown to
    /// the user, and the dialog stays open.
    /// </summary>
    private void ActivityForm_Load(object sender, EventArgs e)
    {
        try
        {
            PopulatePropertyGrid();
        }
        catch (Exception ex)
        {
            CommonUtils.DisplayException(ex, this);
        }
    }

    private void _SaveButton_Click(object sender, EventArgs e)
    {
        try
        {
            // Validation can also change _Count.StartTime by rounding it up to an interval
            // boundary before it returns true.
            var goodData = EditTrafficCounts();
            if (goodData)
            {
                // Commits the edit session opened by BeginEdit in PopulatePropertyGrid.
                _Count.EndEdit();
                StationDataManager.CurrentCount = _Count;
            }

            if (goodData)
            {
                // Stored so that SetDefaultValues preselects the same duration and interval the
                // next time a count is added.
                _Settings.LastDuration = _Count.Duration.ID;
                _Settings.LastInterval = _Count.Interval.ID;
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        catch (Exception ex)
        {
            CommonUtils.DisplayException(ex, this);
        }
    }


    /// <summary>
    /// Passes the count's start time, identifying lookups, source, lane count and its own ID to a
    /// stored procedure, and treats a scalar result above zero as an existing matching count. Any
    /// failure, SQL or otherwise, is rethrown as a TrafficCountException carrying the original as
    /// inner exception.
    /// </summary>
    private bool CountDateExists()
    {
        try
        {
            return DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo,
                       "dbo.TCOUNT_VerifyStationCountStartTime",
                       new object[]
                       {
                           "@StationID", _Count.StationID,
                           "@StationCountID", _Count.ID,
                           "@StartDate", _Count.StartTime,
                           "@CountType", _Count.CountType.ID,
                           "@CounterType", _Count.CounterType.ID,
                           "@CountLane", _Count.LaneCounted.ID,
                           "@Duration", _Count.Duration.ID,
                           "@Interval", _Count.Interval.ID,
                           "@Source", _Count.Source,
                           "@NumberOfLanes", _Count.Lanes,
                           "@LnOfTravel", _Count.LaneOfTravel.ID
                       })
                       .ToValueOrDefault<int>() > 0;
        }
        catch (SqlException sqlEx)
        {
            throw new TrafficCountException("Exception trying to validate the station count date.", sqlEx);
        }
        catch (Exception exception)
        {
            throw new TrafficCountException("Exception trying to validate the station count date.", exception);
        }
    }

    private void CurrentCountUpdate()
    {
        this.StationDataManager.CurrentCount.CountType = _Count.CountType;
        this.StationDataManager.CurrentCount.CounterType = _Count.CounterType;
        this.StationDataManager.CurrentCount.Duration = _Count.Duration;
        this.StationDataManager.CurrentCount.Interval = _Count.Interval;
        this.StationDataManager.CurrentCount.LaneCounted = _Count.LaneCounted;
        this.StationDataManager.CurrentCount.Lanes = _Count.Lanes;
        this.StationDataManager.CurrentCount.LaneOfTravel = _Count.LaneOfTravel;
        this.StationDataManager.CurrentCount.Source = _Count.Source;
        this.StationDataManager.CurrentCount.TrafficCount = _Count.TrafficCount;
        this.StationDataManager.CurrentCount.StartTime = _Count.StartTime;
    }

    /// <summary>
    /// Returns false after telling the user why, either for an unusable date or for a duplicate.
    /// Returning true leaves the start time possibly moved forward to match the interval.
    /// </summary>
    private bool EditTrafficCounts()
    {
        Trace.Write("START TIME: " + _Count.StartTime);

        // The date is checked with SharedUtils.IsValidSmallDateTime before anything else, so the
        // rounding and the database check never see a date that fails it.
        if (SharedUtils.IsValidSmallDateTime(_Count.StartTime) == false)
        {
            MessageBox.Show(@"Please select a valid date.", @"Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        //The start time should match the interval
        switch (_Count.Interval.ToString())
        {
            case "2 Hours":
            case "1 Hour":
                while (_Count.StartTime.Minute != 0)
                    _Count.StartTime = _Count.StartTime.AddMinutes(1);
                break;
            case "30 Minute":
                // The inner break leaves the loop at minute 30, so both :00 and :30 stop it. For
                // example, 8:12 becomes 8:30 and 8:40 becomes 9:00.
                while (_Count.StartTime.Minute != 0)
                {
                    if (_Count.StartTime.Minute == 30)
                        break;
                    
                    _Count.StartTime = _Count.StartTime.AddMinutes(1);
                }
                break;
            case "15 Minute":
                // Stops at minute 0, 15, 30 or 45.
                while (_Count.StartTime.Minute != 0
                    && (_Count.StartTime.Minute != 15
                    && (_Count.StartTime.Minute != 30
                    && _Count.StartTime.Minute != 45)))
                    _Count.StartTime = _Count.StartTime.AddMinutes(1);
                break;
            case "10 Minute":
                while (_Count.StartTime.Minute % 10 != 0)
                    _Count.StartTime = _Count.StartTime.AddMinutes(1);
                break;
            case "5 Minute":
                while (_Count.StartTime.Minute % 5 != 0)
                    _Count.StartTime = _Count.StartTime.AddMinutes(1);
                break;
        }
        
        // Runs after the rounding, so the duplicate check uses the adjusted start time.
        if (CountDateExists())
        {
            MessageBox.Show(@"A count with these values already exists. ",
                @"Duplicate Count", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
        return true;
    }

    private void PopulatePropertyGrid()
    {
        // The count is built for the current station, with its second argument taken from
        // Utils.AddNewCount for that station. The Cancel and FormClosing handlers delete it if the
        // dialog is not saved.
        _Count = new StationSummaryCount(StationDataManager.CurrentStation.ID, Utils.AddNewCount(StationDataManager.CurrentStation.ID));
        SetDefaultValues();
        // The old current count must be captured before the next line replaces it, or it could not
        // be restored on cancel.
        _OldCount = StationDataManager.CurrentCount;
        StationDataManager.CurrentCount = _Count;
        _Count.BeginEdit();

        // A running id for the grid: the root category gets 1, and each appended property gets the
        // next number.
        var rootCategoryIndex = 1;
        var root = _SmartPropertyGrid.AppendRootCategory(rootCategoryIndex++, "Count Specifics");
        root.Property.Comment = "This section contains all of the information associated with the count.";

        // This row and the Start Time row below are both bound to StartTime. This one validates as
        // a date only, and the next shows the time as "hh:mm tt", so together they edit one
        // DateTime.
        var countstart = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Start Date", _Count, "StartTime", "The date that the count started.");
        countstart.Property.BackColor = RequiredFldColor;
        countstart.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

        var countstarttime = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Start Time", _Count, "StartTime", "The time that the count started.");
        countstarttime.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("datetime");
        countstarttime.Property.Look = new PropertyDateTimeLook("hh:mm tt");
        countstarttime.Property.HeightMultiplier = 2;
        countstarttime.Property.BackColor = RequiredFldColor;

        // Each dropdown list leaves out the lookup entry with ID 0 and is sorted by ID.
        var CountTypeLVs = Lookups.CountTypeLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
        var CountType = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Count Type", _Count, "CountType",
            "Type of count that was taken.", new PropertyValueDisplayedAsAttribute(false,(object[])CountTypeLVs));
        CountType.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
        CountType.Property.BackColor = RequiredFldColor;

        var CounterTypeLVs = Lookups.CounterTypeLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
        var counterType = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Recorder Type", _Count, "CounterType",
            "Type of counter that was used.", new PropertyValueDisplayedAsAttribute(false,(object[])CounterTypeLVs));
        counterType.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
        counterType.Property.BackColor = RequiredFldColor;

        var CountDurLVs = Lookups.CountDurationLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
        var countdur = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Duration", _Count, "Duration",
            "How long the counts are collected.", new PropertyValueDisplayedAsAttribute(false, (object[])CountDurLVs));
        countdur.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
        countdur.Property.BackColor = RequiredFldColor;

        var CountIntvLVs = Lookups.CountIntervalLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
        var countintv = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Interval", _Count, "Interval",
            "Frequency of the counts.", new PropertyValueDisplayedAsAttribute(false, (object[])CountIntvLVs));
        countintv.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
        countintv.Property.BackColor = RequiredFldColor;

        // Bound to the string form of the peak hour and entered through a "00:00" mask.
        var peakamhour = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Peak AM Hour", _Count,
            "PeakAMHourString", "The peak hour of the count in the AM. Entered as 24 hour format.");
        peakamhour.Property.Value.Validator = new PropertyValidatorIntegerOnly();
        peakamhour.Property.Look = new PropertyMaskedEditLook("00:00");

        var peakamcount = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Peak AM Count", _Count,
            "PeakAMCount", "The peak hour count in the AM.");
        peakamcount.Property.Value.Validator = new PropertyValidatorIntegerOnly();
        peakamcount.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999999);

        var peakpmhour = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Peak PM Hour", _Count,
            "PeakPMHourString", "The peak hour of the count in the PM. Entered as 24 hour format.");
        peakpmhour.Property.Value.Validator = new PropertyValidatorIntegerOnly();
        peakpmhour.Property.Look = new PropertyMaskedEditLook("00:00");

        var peakpmcount = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Peak PM Count", _Count,
            "PeakPMCount", "The peak hour count in the PM.");
        peakpmcount.Property.Value.Validator = new PropertyValidatorIntegerOnly();
        peakpmcount.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999999); 

        var LaneCTLVs = Lookups.CountLaneLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
        var countlane = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Lanes Counted", _Count, "LaneCounted",
            "Directional description of which lanes were counted.", new PropertyValueDisplayedAsAttribute(false, (object[])LaneCTLVs));
        countlane.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
        countlane.Property.BackColor = RequiredFldColor;

        // Bound to the string form of the lane count and limited to 0 through 8 as short values.
        var lanes = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Number of Lanes", _Count, "LanesString",
            "How many lanes had counts taken.");
        lanes.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)0, (short)8);
        lanes.Property.BackColor = RequiredFldColor;

        var LaneOTLVs = Lookups.CountLaneOfTravelLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
        var lanepef = _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Lane of Travel", _Count, "LaneOfTravel",
            "Whether all or a specific lane was counted.  Used for traffic count export to JALLETEC.", new PropertyValueDisplayedAsAttribute(false, (object[])LaneOTLVs));
        lanepef.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("editlist");
        lanepef.Property.BackColor = RequiredFldColor;

        // The only field added without a validator or the required-field colour.
        _SmartPropertyGrid.AppendProperty(root, rootCategoryIndex++, "Source", _Count, "Source",
            "Who collected this count. (Region, County, City, consultant, etc.)");
    }

    /// <summary>
    /// Type, counter, lane counted and lane of travel get fixed lookup IDs. Duration and interval
    /// come from the last saved settings, so a first use and later uses can preselect different
    /// values.
    /// </summary>
    private void SetDefaultValues()
    {
        _Count.CountType = Lookups.CountTypeLookup.GetByID(1);
        _Count.CounterType = Lookups.CounterTypeLookup.GetByID(2);
        _Count.Duration = Lookups.CountDurationLookup.GetByID(_Settings.LastDuration);
        _Count.Interval = Lookups.CountIntervalLookup.GetByID(_Settings.LastInterval);
        _Count.LaneCounted = Lookups.CountLaneLookup.GetByID(1);
        _Count.LaneOfTravel = Lookups.CountLaneOfTravelLookup.GetByID(1);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        // Disposes the designer's component container, if one was created, before the base form
        // cleans up.
        if (disposing && (components != null)) components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the grid filling a table row above a fixed 38-pixel button row that flows right to
    /// left, so Cancel sits at the far right. Cancel carries a Cancel dialog result and is the
    /// form's CancelButton, so Esc runs its Click handler. The Load and FormClosing handlers used
    /// above are wired here.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DetailCountAddForm));
        _SmartPropertyGrid = new PropertyGrid();
        _CancelButton = new Button();
        _SaveButton = new Button();
        tableLayoutPanel1 = new TableLayoutPanel();
        flowLayoutPanel1 = new FlowLayoutPanel();
        ((ISupportInitialize)_SmartPropertyGrid).BeginInit();
        tableLayoutPanel1.SuspendLayout();
        flowLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // _SmartPropertyGrid
        // 
        _SmartPropertyGrid.BorderStyle = BorderStyle.None;
        _SmartPropertyGrid.Dock = DockStyle.Fill;
        _SmartPropertyGrid.Location = new Point(3, 3);
        _SmartPropertyGrid.Name = "_SmartPropertyGrid";
        _SmartPropertyGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.Standard;
        _SmartPropertyGrid.PropertyLabelBackColor = SystemColors.Window;
        _SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
        _SmartPropertyGrid.ReadOnlyForeColor = SystemColors.HotTrack;
        _SmartPropertyGrid.Size = new Size(267, 335);
        _SmartPropertyGrid.TabIndex = 0;
        _SmartPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.PropertyLabelValueCell;
        _SmartPropertyGrid.Text = "propertyGrid1";
        _SmartPropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.Label | PropertyGrid.ToolTipModes.Value;
        // 
        // _CancelButton
        // 
        _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _CancelButton.AutoSize = true;
        _CancelButton.DialogResult = DialogResult.Cancel;
        _CancelButton.Location = new Point(194, 3);
        _CancelButton.Name = "_CancelButton";
        _CancelButton.Padding = new Padding(2);
        _CancelButton.Size = new Size(70, 27);
        _CancelButton.TabIndex = 9;
        _CancelButton.Text = "&Cancel";
        _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        _CancelButton.UseVisualStyleBackColor = true;
        _CancelButton.Click += new EventHandler(_CancelButton_Click);
        // 
        // _SaveButton
        // 
        _SaveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        _SaveButton.AutoSize = true;
        _SaveButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        _SaveButton.Location = new Point(126, 3);
        _SaveButton.Name = "_SaveButton";
        _SaveButton.Padding = new Padding(2);
        _SaveButton.Size = new Size(62, 27);
        _SaveButton.TabIndex = 8;
        _SaveButton.Text = "&Save";
        _SaveButton.TextAlign = ContentAlignment.MiddleRight;
        _SaveButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        _SaveButton.UseVisualStyleBackColor = true;
        _SaveButton.Click += new EventHandler(_SaveButton_Click);
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(_SmartPropertyGrid, 0, 0);
        tableLayoutPanel1.Controls.Add(flowLayoutPanel1, 0, 1);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 2;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 38F));
        tableLayoutPanel1.Size = new Size(273, 379);
        tableLayoutPanel1.TabIndex = 10;
        // 
        // flowLayoutPanel1
        // 
        flowLayoutPanel1.Controls.Add(_CancelButton);
        flowLayoutPanel1.Controls.Add(_SaveButton);
        flowLayoutPanel1.Dock = DockStyle.Fill;
        flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
        flowLayoutPanel1.Location = new Point(3, 344);
        flowLayoutPanel1.Name = "flowLayoutPanel1";
        flowLayoutPanel1.Size = new Size(267, 32);
        flowLayoutPanel1.TabIndex = 1;
        // 
        // ActivityForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = _CancelButton;
        ClientSize = new Size(273, 379);
        Controls.Add(tableLayoutPanel1);
        Icon = resources.GetObject("$this.Icon") as Icon;
        Name = "ActivityForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "ActivityForm";
        Load += new EventHandler(ActivityForm_Load);
        FormClosing += new FormClosingEventHandler(DetailCountAddForm_FormClosing);
        ((ISupportInitialize)_SmartPropertyGrid).EndInit();
        tableLayoutPanel1.ResumeLayout(false);
        flowLayoutPanel1.ResumeLayout(false);
        flowLayoutPanel1.PerformLayout();
        ResumeLayout(false);
    }
}
