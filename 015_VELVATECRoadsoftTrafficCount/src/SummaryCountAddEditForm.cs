/*
 * Runs a modal dialog that adds or edits one station summary traffic count through a property grid
 * bound to a StationSummaryCount. AddSummaryCount and EditSummaryCount build the form in a mode,
 * show it modally, and return true only when Save closes it with DialogResult.OK. On load, Add
 * mode inserts a new count row in the database and applies defaults. Edit mode instead loads the
 * current count and keeps its interval, duration and start time for comparison. Both modes then
 * call BeginEdit and bind the grid rows to the count's properties. Save aligns and checks the
 * start time, rejects duplicates, commits with EndEdit and records the last duration and interval
 * in module settings; Cancel either deletes the inserted row or calls CancelEdit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Diagnostics;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.TrafficCount
{
   internal class SummaryCountAddEditForm : RSLDCBaseForm
   {
      enum FormMode
      {
         Add,
         Edit,
      }

      /// <summary>
      /// Set once in the constructor; it decides whether load inserts a new row or loads an
      /// existing one, and how Save and Cancel finish.
      /// </summary>
      FormMode _Mode;
      /// <summary>
      /// The count bound to every grid row. It is null until the form loads, and set back to null
      /// after an Add-mode delete.
      /// </summary>
      StationSummaryCount _Count;
      /// <summary>
      /// The three _Save fields are filled only in Edit mode on load. Save compares them with the
      /// edited values when the count already has detail records.
      /// </summary>
      CountIntervalLookupValue _SaveInterval;
      CountDurationLookupValue _SaveDuration;
      DateTime _SaveStartDateTime;
      /// <summary>
      /// LastDuration and LastInterval supply the defaults for new counts, and every successful
      /// save overwrites them.
      /// </summary>
      TrafficCountModuleSettings _Settings;
      /// <summary>
      /// Background colour given to grid rows the user is expected to fill in.
      /// </summary>
      readonly Color RequiredFldColor = Color.LightGoldenrodYellow;
      readonly Color StandardFldColor = SystemColors.Window;

      private System.ComponentModel.IContainer components = null;
      private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
      private System.Windows.Forms.Button _CancelButton;
      private System.Windows.Forms.Button _SaveButton;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

      /// <summary>
      /// Supplies the current station and the current count, and receives the saved count in both
      /// modes.
      /// </summary>
      StationDataManager StationDataManager { get; set; }

      /// <summary>
      /// Opens the form in Add mode.
      /// </summary>
      /// <param name="stationDataManager"></param>
      /// <returns></returns>
      public static bool AddSummaryCount(StationDataManager stationDataManager)
      {
         // The using block disposes the form after ShowDialog returns. The result is true only if
         // _SaveButton_Click set DialogResult.OK.
         bool addConfirmed = false;
         using (var frm = new SummaryCountAddEditForm(stationDataManager, SummaryCountAddEditForm.FormMode.Add))
         {
            addConfirmed = (frm.ShowDialog(Form.ActiveForm) == DialogResult.OK);
         }
         return addConfirmed;
      }

      /// <summary>
      /// Opens the form in Edit mode.
      /// </summary>
      /// <param name="stationDataManager"></param>
      /// <returns></returns>
      public static bool EditSummaryCount(StationDataManager stationDataManager)
      {
         // Edit mode reads StationDataManager.CurrentCount.ID on load, so a current count must
         // already be selected before this is called.
         bool editConfirmed = false;
         using (var frm = new SummaryCountAddEditForm(stationDataManager, SummaryCountAddEditForm.FormMode.Edit))
         {
            editConfirmed = (frm.ShowDialog(Form.ActiveForm) == DialogResult.OK);
         }
         return editConfirmed;
      }

      /// <summary>
      /// The constructor is private, so callers go through the two static methods. The cast throws
      /// InvalidCastException if the module's settings are of another type.
      /// </summary>
      SummaryCountAddEditForm(StationDataManager stationDataManager, FormMode mode)
      {
         this.InitializeComponent();
         this._CancelButton.Image = Shared.Properties.Resources.cancel;
         this._SaveButton.Image = Shared.Properties.Resources.accept;

         this._SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

         this.StationDataManager = stationDataManager;
         _Settings = (TrafficCountModuleSettings) stationDataManager.ModuleManager.Settings;
         _Mode = mode;

         // This runs after InitializeComponent, so it replaces the designer's placeholder title.
         if (_Mode == FormMode.Add)
            Text = "Add Traffic Count";
         else
            Text = "Edit Traffic Count";
      }

      private void _CancelButton_Click(object sender, EventArgs e)
      {
         try
         {
            switch (_Mode)
            {
               case FormMode.Add:
                  // In Add mode the row inserted on load is deleted. Setting _Count to null stops
                  // OnFormClosing from deleting it a second time.
                  _Count.Delete();
                  _Count = null;
                  break;
               case FormMode.Edit:
                  // Pairs with the BeginEdit made in PopulatePropertyGrid, so the edit opened on
                  // load is closed without committing.
                  _Count.CancelEdit();
                  break;
            }

            // The static openers return false for this result.
            DialogResult = DialogResult.Cancel;
            Close();
         }
         catch (Exception ex)
         {
            // If Delete or CancelEdit throws, Close is never reached, so the form stays open with
            // the error shown.
            CommonUtils.DisplayException(ex, this);
         }

      }

      /// <summary>
      /// Save sets DialogResult.OK before it calls Close, so a saved count passes through here
      /// untouched. After Cancel, _Count is already null and the check skips the delete.
      /// </summary>
      protected override void OnFormClosing(FormClosingEventArgs e)
      {
         // Closing an Add form without saving, by any route, removes the row inserted on load.
         if (_Mode == FormMode.Add && DialogResult != DialogResult.OK && _Count != null)
         {
            try
            {
               _Count.Delete();
               _Count = null;
            }
            catch (Exception ex)
            {
               CommonUtils.DisplayException(ex, this);
            }
         }
         // Called after the cleanup, so the base class and any FormClosing subscribers run even
         // when the delete failed.
         base.OnFormClosing(e);
      }

      private void ActivityForm_Load(object sender, EventArgs e)
      {
         try
         {
            // The grid is built on Load, not in the constructor, and this is where the Add-mode
            // database row is created. If it fails, the error is shown and the form still opens.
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
            bool opOK = true;

            switch (_Mode)
            {
               case FormMode.Add:
                  // EditTrafficCounts may move StartTime forward and can reject the count. Only
                  // when it passes is the edit committed and the new count made the manager's
                  // current count.
                  opOK = EditTrafficCounts();
                  if (opOK)
                  {
                     _Count.EndEdit();
                     StationDataManager.CurrentCount = _Count;
                  }
                  break;
               case FormMode.Edit:
                  // The detail check below runs whatever this returned, so the user can see both
                  // its message and the warning.
                  opOK = EditTrafficCounts();
                  if (_Count.HasDetails)
                  {
                     // Values are compared after EditTrafficCounts has aligned StartTime. For
                     // example, a stored 08:07 start with a 15 Minute interval becomes 08:15 and
                     // blocks saving once detail exists.
                     if ((LookupValue)_Count.Interval != _SaveInterval 
                        || (EnhancedLookupValue)_Count.Duration != _SaveDuration 
                        || _Count.StartTime != _SaveStartDateTime
                        )
                     {
                        opOK = false;
                        MessageBox.Show("Interval, duration and start date cannot change once count detail exists.", "Count Edit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                     }
                  }
                  
                  if (opOK)
                  {
                     _Count.EndEdit();
                     // In Edit mode _Count is a separate object loaded on form load. Its values
                     // therefore have to be copied onto the manager's CurrentCount.
                     CurrentCountUpdate();
                  }
                  break;
            }

            if (opOK)
            {
               // Runs for both modes, so the next Add starts from these duration and interval IDs.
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
      /// Passes every identifying field, including the count's own ID, to a stored procedure. The
      /// scalar goes through ToValueOrDefault&lt;int&gt;, and only a result above 0 is treated as a
      /// duplicate.
      /// </summary>
      bool CountDateExists()
      {
         try
         {
            return DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.TCOUNT_VerifyStationCountStartTime"
            , "@StationID", _Count.StationID
            , "@StationCountID", _Count.ID
            , "@StartDate", _Count.StartTime
            , "@CountType", _Count.CountType.ID
            , "@CounterType", _Count.CounterType.ID
            , "@CountLane", _Count.LaneCounted.ID
            , "@Duration", _Count.Duration.ID
            , "@Interval", _Count.Interval.ID
            , "@Source", _Count.Source
            , "@NumberOfLanes", _Count.Lanes
            , "@LnOfTravel", _Count.LaneOfTravel.ID
            ).ToValueOrDefault<int>() > 0;
         }
         catch (System.Data.SqlClient.SqlException ex)
         {
            // Both catch blocks wrap the error in the same TrafficCountException. Save's catch
            // then shows it and leaves the form open.
            throw new TrafficCountException("Exception trying to validate the station count date.", ex);
         }
         catch (Exception ex)
         {
            throw new TrafficCountException("Exception trying to validate the station count date.", ex);
         }
      }

      /// <summary>
      /// Copies the edited fields onto the manager's CurrentCount object so the rest of the module
      /// sees the saved values.
      /// </summary>
      private void CurrentCountUpdate()
      {
         StationDataManager.CurrentCount.CountType = this._Count.CountType;
         StationDataManager.CurrentCount.CounterType = this._Count.CounterType;
         StationDataManager.CurrentCount.Duration = this._Count.Duration;
         StationDataManager.CurrentCount.Interval = this._Count.Interval;
         StationDataManager.CurrentCount.LaneCounted = this._Count.LaneCounted;
         StationDataManager.CurrentCount.Lanes = this._Count.Lanes;
         StationDataManager.CurrentCount.LaneOfTravel = this._Count.LaneOfTravel;
         StationDataManager.CurrentCount.Source = this._Count.Source;
         StationDataManager.CurrentCount.TrafficCount = this._Count.TrafficCount;
         StationDataManager.CurrentCount.StartTime = this._Count.StartTime;
      }

      private bool EditTrafficCounts()
      {
         Trace.Write("START TIME: " + this._Count.StartTime);
         // An invalid date stops the save before the time alignment and the database lookup run.
         if (!SharedUtils.IsValidSmallDateTime(this._Count.StartTime))
         {
            MessageBox.Show("Please select a valid date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
         }

         //Make sure the interval minute portion of the start time is set correctly
         switch (_Count.Interval.ToString())
         {
            // Both hour intervals align only to the next full hour. For example, 09:10 becomes
            // 10:00 and 23:45 becomes 00:00 the next day.
            case "2 Hours":
            case "1 Hour":
               while (this._Count.StartTime.Minute != 0)
               {
                  this._Count.StartTime = this._Count.StartTime.AddMinutes(1);
               }
               break;
            case "30 Minute":
               while (!(this._Count.StartTime.Minute == 0 ||
                      this._Count.StartTime.Minute ==30))
               {
                  this._Count.StartTime = this._Count.StartTime.AddMinutes(1);
               }
               break;
            case "15 Minute":
               while (!(this._Count.StartTime.Minute == 0 ||
                      this._Count.StartTime.Minute == 15 ||
                      this._Count.StartTime.Minute == 30 ||
                      this._Count.StartTime.Minute ==45))
               {
                  this._Count.StartTime = this._Count.StartTime.AddMinutes(1);
               }
               break;
            case "10 Minute":
               // For example, 08:23 steps through 08:24 and so on until it reaches 08:30.
               while (this._Count.StartTime.Minute % 10 != 0)
               {
                  this._Count.StartTime = this._Count.StartTime.AddMinutes(1);
               }
               break;
            case "5 Minute":
               while (this._Count.StartTime.Minute % 5 != 0)
               {
                  this._Count.StartTime = this._Count.StartTime.AddMinutes(1);
               }
               break;
            default:
            break;
         }

         // The duplicate check runs after the alignment, so it looks for the time that will
         // actually be saved.
         if (CountDateExists())
         {
            MessageBox.Show("A count with these values already exists. ", "Duplicate Count", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
         }

         return true;
      }

      /// <summary>
      /// nCurrentRow is incremented on each append, giving every category and property its own
      /// increasing row id in display order.
      /// </summary>
      private void PopulatePropertyGrid()
      {
         // Set our row values
         int nCurrentRow = 1;

         if (_Mode == FormMode.Edit)
         {
            // The null checks keep an existing _Count, _SaveInterval and _SaveDuration if this
            // runs again, but _SaveStartDateTime is always retaken.
            if (_Count == null)
            {
               // A fresh object is loaded by station and count ID rather than reusing
               // CurrentCount, so edits stay off the manager's object until Save copies them.
               _Count = new StationSummaryCount(StationDataManager.CurrentStation.ID, StationDataManager.CurrentCount.ID);
            }

            if (_SaveInterval == null)
            {
               _SaveInterval = _Count.Interval;
            }
            if (_SaveDuration == null)
            {
               _SaveDuration = _Count.Duration;
            }

            _SaveStartDateTime = _Count.StartTime;
         }
         else
         {
            // The database row exists from this point, before the user has entered anything.
            // Cancel or closing without Save deletes it.
            int newId = Utils.AddNewCount(StationDataManager.CurrentStation.ID);
            _Count = new StationSummaryCount(StationDataManager.CurrentStation.ID, newId);
            this.SetDefaultValues();
         }

         // BeginEdit must come before the grid binds, so every change made in the grid falls
         // inside the edit that Save commits or Cancel abandons.
         _Count.BeginEdit();

         PropertyEnumerator _propEnum;

         // Common/Generic Section
         _propEnum = this._SmartPropertyGrid.AppendRootCategory(nCurrentRow++, "Count Specifics");
         _propEnum.Property.Comment = "This section contains all of the information associated with the count.";

         // Start Date and Start Time both bind to the same StartTime property. One row validates
         // the date part, the other edits the clock time shown as "hh:mm tt", and both change one
         // value.
         PropertyEnumerator startDate = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Start Date", _Count, "StartTime", "The date that the count started.");
         startDate.Property.BackColor = this.RequiredFldColor;
         startDate.Property.Value.Validator = new PropertyValidatorSmallDateOnly();

         PropertyEnumerator startTime = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Start Time", _Count, "StartTime", "The time that the count started.");
         startTime.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("datetime");
         startTime.Property.Look = new PropertyDateTimeLook("hh:mm tt");
         startTime.Property.HeightMultiplier = 2;
         startTime.Property.BackColor = this.RequiredFldColor;

         // Count Type.
         object[] _vlist = Lookups.CountTypeLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
         PropertyEnumerator _pev = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Count Type", this._Count, "CountType", "Type of count that was taken.", new PropertyValueDisplayedAsAttribute(false, _vlist));
         _pev.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
         _pev.Property.BackColor = this.RequiredFldColor;

         // Counter Type
         _vlist = Lookups.CounterTypeLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
         _pev = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Recorder Type", this._Count, "CounterType", "Type of counter that was used.", new PropertyValueDisplayedAsAttribute(false, _vlist));
         _pev.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
         _pev.Property.BackColor = this.RequiredFldColor;

         // Duration
         _vlist = Lookups.CountDurationLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
         _pev = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Duration", this._Count, "Duration", "How long the counts are collected.", new PropertyValueDisplayedAsAttribute(false, _vlist));
         _pev.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
         _pev.Property.BackColor = this.RequiredFldColor;

         // Interval
         _vlist = Lookups.CountIntervalLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
         _pev = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Interval", this._Count, "Interval", "Frequency of the counts.", new PropertyValueDisplayedAsAttribute(false, _vlist));
         _pev.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
         _pev.Property.BackColor = this.RequiredFldColor;

         // Local AM Peak hour
         PropertyEnumerator _pe = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Peak AM Hour", this._Count, "PeakAMHourString", "The peak hour of the count in the AM. Entered as 24 hour format (7 AM entered as 700 or 7:00).");
         _pe.Property.Look = new PropertyMaskedEditLook("00:00");

         // Local AM Peak hourly count
         PropertyEnumerator localAMHrCount = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Peak AM Count", this._Count, "PeakAMCount", "The peak hour count in the AM.");
         localAMHrCount.Property.Value.Validator = new PropertyValidatorIntegerOnly();
         localAMHrCount.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999999);

         // Local PM Peak hour
         _pe = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Peak PM Hour", this._Count, "PeakPMHourString", "The peak hour of the count in the PM. Entered as 24 hour format (5 PM entered as 1700 or 17:00).");
         _pe.Property.Look = new PropertyMaskedEditLook("00:00");

         // Local PM Peak hourly count
         PropertyEnumerator localPMHrCount = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Peak PM Count", this._Count, "PeakPMCount", "The peak hour count in the PM.");
         localPMHrCount.Property.Value.Validator = new PropertyValidatorIntegerOnly();
         localPMHrCount.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999999);

         // Lanes counted
         _vlist = Lookups.CountLaneLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
         _pev = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Lanes Counted", this._Count, "LaneCounted", "Directional description of which lanes were counted.", new PropertyValueDisplayedAsAttribute(false, _vlist));
         _pev.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
         _pev.Property.BackColor = this.RequiredFldColor;

         // Number of lanes
         _pe = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Number of Lanes", this._Count, "LanesString", "How many lanes had counts taken.");
         // The bounds are given as short values, allowing 0 to 8 lanes.
         _pe.Property.Value.Validator = new PropertyValidatorMinMaxEx((short)0, (short)8);
         _pe.Property.BackColor = this.RequiredFldColor;

         // Lane of Travel
         _vlist = Lookups.CountLaneOfTravelLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
         _pev = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Lane of Travel", this._Count, "LaneOfTravel", "Whether all or a specific lane was counted.  Used for traffic count export to JALLETEC.", new PropertyValueDisplayedAsAttribute(false, _vlist));
         _pev.Property.Feel = this._SmartPropertyGrid.GetRegisteredFeel("editlist");
         _pev.Property.BackColor = this.RequiredFldColor;

         // Source
         _pe = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Source", this._Count, "Source", "Who collected this count. (Region, County, City, consultant, etc.)");

         // Count Sub Section (counts without detail only).
         if (_Mode == FormMode.Edit)
         {
            if (!StationDataManager.CurrentCount.HasDetails)
            {
               _propEnum = this._SmartPropertyGrid.AppendRootCategory(nCurrentRow++, "Counts");
               _propEnum.Property.Comment = "This section contains all of the Counts.";

               // Traffic Count
               PropertyEnumerator totalCount = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Vehicle Count", this._Count, "TrafficCountString", "This is the Total Count that was taken.");
               totalCount.Property.Value.Validator = new PropertyValidatorIntegerOnly();
               totalCount.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 5000000);
               totalCount.Property.BackColor = this.RequiredFldColor;
            }
         }
         else
         {
            _propEnum = this._SmartPropertyGrid.AppendRootCategory(nCurrentRow++, "Counts");
            _propEnum.Property.Comment = "This section contains all of the Counts.";

            // Traffic Count
            PropertyEnumerator totalCount = this._SmartPropertyGrid.AppendProperty(_propEnum, nCurrentRow++, "Vehicle Count", this._Count, "TrafficCountString", "This is the Total Count that was taken.");
            totalCount.Property.Value.Validator = new PropertyValidatorIntegerOnly();
            totalCount.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 5000000);
            totalCount.Property.BackColor = this.RequiredFldColor;
         }
      }

      /// <summary>
      /// Count type, lane counted and lane of travel start at ID 1 and counter type at ID 2.
      /// Duration and interval start from the IDs last saved in module settings.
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
      /// Disposes the designer's component container and then the base form.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// The grid fills the top table row and the buttons sit in a fixed 38-pixel bottom row.
      /// Buttons flow right to left, so Cancel is rightmost. Setting CancelButton makes Esc go
      /// through _CancelButton_Click, and Load is wired to ActivityForm_Load, which builds the
      /// grid.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryCountAddEditForm));
         this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
         this._CancelButton = new System.Windows.Forms.Button();
         this._SaveButton = new System.Windows.Forms.Button();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
         this.tableLayoutPanel1.SuspendLayout();
         this.flowLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // _SmartPropertyGrid
         // 
         this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
         this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
         this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
         this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
         this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
         this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.HotTrack;
         this._SmartPropertyGrid.Size = new System.Drawing.Size(267, 335);
         this._SmartPropertyGrid.TabIndex = 0;
         this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyInChildProperties;
         this._SmartPropertyGrid.Text = "propertyGrid1";
         this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
         // 
         // _CancelButton
         // 
         this._CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._CancelButton.AutoSize = true;
         this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this._CancelButton.Location = new System.Drawing.Point(194, 3);
         this._CancelButton.Name = "_CancelButton";
         this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
         this._CancelButton.Size = new System.Drawing.Size(70, 27);
         this._CancelButton.TabIndex = 9;
         this._CancelButton.Text = "&Cancel";
         this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._CancelButton.UseVisualStyleBackColor = true;
         this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
         // 
         // _SaveButton
         // 
         this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this._SaveButton.AutoSize = true;
         this._SaveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this._SaveButton.Location = new System.Drawing.Point(126, 3);
         this._SaveButton.Name = "_SaveButton";
         this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
         this._SaveButton.Size = new System.Drawing.Size(62, 27);
         this._SaveButton.TabIndex = 8;
         this._SaveButton.Text = "&Save";
         this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this._SaveButton.UseVisualStyleBackColor = true;
         this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 1;
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Controls.Add(this._SmartPropertyGrid, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
         this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.RowCount = 2;
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
         this.tableLayoutPanel1.Size = new System.Drawing.Size(273, 379);
         this.tableLayoutPanel1.TabIndex = 10;
         // 
         // flowLayoutPanel1
         // 
         this.flowLayoutPanel1.Controls.Add(this._CancelButton);
         this.flowLayoutPanel1.Controls.Add(this._SaveButton);
         this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
         this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 344);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         this.flowLayoutPanel1.Size = new System.Drawing.Size(267, 32);
         this.flowLayoutPanel1.TabIndex = 1;
         // 
         // SummaryCountAddEditForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this._CancelButton;
         this.ClientSize = new System.Drawing.Size(273, 379);
         this.Controls.Add(this.tableLayoutPanel1);
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Name = "ActivityForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "ActivityForm";
         this.Load += new System.EventHandler(this.ActivityForm_Load);
         ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
         this.tableLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
      }
   }
}
