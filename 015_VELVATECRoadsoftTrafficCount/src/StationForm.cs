/*
 * Shows one traffic count station as two property grids and lets the user edit, save, undo or
 * delete it. The left grid holds the station's location, identity and latest AADT, AWDT and ADT
 * values. The right grid holds the history of the station's summary counts and their detail rows.
 * All state comes from the StationDataManager: assigning it subscribes to CurrentStationChanged
 * and copies the station, and assigning the station rebuilds both grids and makes the first
 * summary count current. Hyperlink and button clicks call CheckForChanges first, so pending
 * station edits are saved or discarded before another action runs. Location edits and printing are
 * handed to subscribers through events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Common.DB.PCL;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.DllInterfaces;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.Utilities;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls.Controls;
using VELVATEC.Common.DB.OM;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficCount.OM;
using static VELVATEC.Roadsoft.TrafficCount.OM.DAL;
using VELVATEC.Tatuk;
using VisualHint.SmartPropertyGrid;

using Point = System.Drawing.Point;
using static DALRINOR.Common.DB.PCL.DALBase;
using Trace = System.Diagnostics.Trace;
using VELVATEC.Roadsoft.TrafficCount.Properties;
using VELVATEC.Roadsoft.Core.Properties;

namespace VELVATEC.Roadsoft.TrafficCount
{
    internal class StationForm : RSLDCBaseDockableForm
    {
        #region Enums
        /// <summary>
        /// Fixed grid rows use negative IDs, so they never collide with the positive counters and
        /// record IDs given to ordinary rows. The volume grid also uses -1 and -2 for its two add
        /// links, but it dispatches on Tag strings, so the overlap with DeleteStation and
        /// EditStation in the station grid does not matter.
        /// </summary>
        private enum PropertyIDs
        {
            DeleteStation = -1,
            EditStation = -2,
            Settings = -3,
            SettingVH = -4,
            SettingStn = -5,
            EditAADT = -6,
            EditAWDT = -7,
            EditADT = -8,
            
        }
        #endregion

        #region Event Handlers
        public event UpdateStationEventHandler StationUpdated;
        /// <summary>
        /// Wraps the station in UpdateStationEventArgs and invokes the StationUpdated handlers with
        /// it.
        /// </summary>
        private void OnStationUpdated(Station station)
        {
            var e = new UpdateStationEventArgs(station);
            if (e != null)
            {
                StationUpdated(e);
            }
        }

        public event UpdateStationEventHandler StationDeleted;
        /// <summary>
        /// Wraps the station in UpdateStationEventArgs and invokes the StationDeleted handlers with
        /// it.
        /// </summary>
        private void OnStationDeleted(Station station)
        {
            var e = new UpdateStationEventArgs(station);
            if (e != null)
            {
                StationDeleted(e);
            }
        }

        public event EventHandler EditPointLocationRequested;
        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invoke.
        /// </summary>
        private void OnPointEdit()
        {
            EventHandler eh = EditPointLocationRequested;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        public event EventHandler TrafficCountAdded;
        private void OnTrafficCountAdded()
        {
            EventHandler eh = TrafficCountAdded;
            if (eh != null)
                eh(this, EventArgs.Empty);
        }

        public event PrintStationRequestedEventHandler PrintStationRequested;
        /// <summary>
        /// Only the station ID is passed on; the subscriber decides what and how to print.
        /// </summary>
        private void OnPrintStationRequested(int stationID)
        {
            var stationPrintRequest = PrintStationRequested;
            if (stationPrintRequest != null)
                stationPrintRequest(stationID);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Left column of the layout; bound to the current station by PopulateStationPropertyGrid.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _StationPropertyGrid;
        private TableLayoutPanel _TableLayoutPanel;
        private Label label2;
        private ToolTip _toolTip;
        private ContextMenuStrip _AddCountContextMenuStrip;
        private ToolStripMenuItem _AddCountSummary;
        private ToolStripMenuItem _AddCountDetails;
        private IContainer components;
        private ContextMenuStrip _CountGridContextMenuStrip;
        private ToolStripMenuItem checkAllCountToolStripMenuItem;
        private ToolStripMenuItem uncheckAllCountsToolStripMenuItem;
        private TableLayoutPanel _SaveTableLayoutPanel;
        private Button _UndoButton;
        private Button _SaveButton;
        private Button _AddReminderButton;
        /// <summary>
        /// Right column of the layout; rebuilt from the station's summary counts by
        /// PopulateVolumeHistory.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _VolumeHistory;
        private Button _PrintButton;

        /// <summary>
        /// The data manager is required, while the parent form and view manager are stored without
        /// checks. Assigning StationDataManager runs its setter, which fills both grids before this
        /// constructor returns.
        /// </summary>
        public StationForm(TrafficCountDockParentForm parentForm, StationDataManager stationDataManager, ViewManager viewManager)
        {
            if (stationDataManager == null)
                throw new ArgumentNullException("stationDataManager", "Parameter 'stationDataManager' can not be null.");

            InitializeComponent();
            // Button images are set after InitializeComponent, because the designer code creates
            // the buttons.
            _PrintButton.Image = Shared.Properties.Resources.printer;
            _SaveButton.Image = Properties.Resources.bullet_disk;
            _UndoButton.Image = Shared.Properties.Resources.undo_green;
            (_StationPropertyGrid).SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            (_VolumeHistory).SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            // Hidden after the style is applied, so the volume grid starts with comments off,
            // matching the false default of its Show Field Comments setting.
            _VolumeHistory.CommentsVisibility = false;

            // Order matters here: the StationDataManager setter populates the grids, and the
            // ViewManager is only assigned afterwards, so nothing in the populate path may rely on
            // ViewManager.
            StationDataManager = stationDataManager;
            ViewManager = viewManager;
            _ParentForm = parentForm;

            // These two grid events are wired here rather than in InitializeComponent; they drive
            // the Edit and Delete buttons on volume history rows.
            _VolumeHistory.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(_VolumeHistory_InPlaceCtrlVisible);
            _VolumeHistory.PropertyButtonClicked += _VolumeHistory_PropertyButtonClicked;

            // Checks permissions without a message box: a user without ReadWrite on the traffic
            // count module gets both grids and the Save and Undo buttons disabled.
            if (!GetWritePermissions(false))
            {
                _UndoButton.Enabled = false;
                _SaveButton.Enabled = false;
                _VolumeHistory.Enabled = false;
                _StationPropertyGrid.Enabled = false;
            }
        }

        /// <summary>
        /// Disposes the designer components and then clears the three properties through their
        /// setters, so each one detaches its event handlers from objects that outlive the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // Each reset has its own try block, so a failure in one setter is traced and the
                // remaining handlers are still detached.
                try
                {
                    // Clearing the manager also sets CurrentStation to null, which rebuilds the
                    // station grid as "No Station Selected".
                    StationDataManager = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to set {nameof(StationDataManager)} = null: {ex.ToHumanReadableString()}");
                }

                try
                {
                    CurrentCount = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to set {nameof(CurrentCount)} = null: {ex.ToHumanReadableString()}");
                }

                try
                {
                    ViewManager = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) trying to set {nameof(ViewManager)} = null: {ex.ToHumanReadableString()}");
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: a two-column table (about 46% and 54%) with a header row, a
        /// fill row for the two grids, and a 30-pixel row for the Print, Add Reminder, Undo and
        /// Save buttons. It also wires the grids' PropertyChanged, HyperLinkPropertyClicked and
        /// PropertySelected events and the form's Shown event.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StationForm));
            this._StationPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._VolumeHistory = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SaveTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PrintButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._AddReminderButton = new System.Windows.Forms.Button();
            this._UndoButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this._CountGridContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkAllCountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckAllCountsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._AddCountContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._AddCountSummary = new System.Windows.Forms.ToolStripMenuItem();
            this._AddCountDetails = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._StationPropertyGrid)).BeginInit();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._VolumeHistory)).BeginInit();
            this._SaveTableLayoutPanel.SuspendLayout();
            this._CountGridContextMenuStrip.SuspendLayout();
            this._AddCountContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _StationPropertyGrid
            // 
            this._StationPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._StationPropertyGrid.CommentsHeight = 100;
            this._StationPropertyGrid.CommentsVisibility = true;
            this._StationPropertyGrid.DisabledForeColor = System.Drawing.SystemColors.HotTrack;
            this._StationPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._StationPropertyGrid.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._StationPropertyGrid.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._StationPropertyGrid.LabelColumnWidthRatio = 0.25D;
            this._StationPropertyGrid.Location = new System.Drawing.Point(3, 16);
            this._StationPropertyGrid.Name = "_StationPropertyGrid";
            this._StationPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.Mixed;
            this._StationPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._StationPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._StationPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.ActiveBorder;
            this._StationPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._StationPropertyGrid.Size = new System.Drawing.Size(465, 463);
            this._StationPropertyGrid.TabIndex = 0;
            this._StationPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.SelectFirstWhenLast;
            this._StationPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTip;
            this._StationPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._StationPropertyGrid_PropertyChanged);
            this._StationPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._StationPropertyGrid_HyperLinkPropertyClicked);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 46.36628F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 53.63372F));
            this._TableLayoutPanel.Controls.Add(this._VolumeHistory, 1, 1);
            this._TableLayoutPanel.Controls.Add(this._SaveTableLayoutPanel, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._StationPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this.label2, 1, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 3;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(1016, 512);
            this._TableLayoutPanel.TabIndex = 7;
            // 
            // _VolumeHistory
            // 
            this._VolumeHistory.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._VolumeHistory.CommentsHeight = 35;
            this._VolumeHistory.DisabledForeColor = System.Drawing.SystemColors.HotTrack;
            this._VolumeHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this._VolumeHistory.GridColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._VolumeHistory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._VolumeHistory.LabelColumnWidthRatio = 0.25D;
            this._VolumeHistory.Location = new System.Drawing.Point(474, 16);
            this._VolumeHistory.Name = "_VolumeHistory";
            this._VolumeHistory.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._VolumeHistory.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._VolumeHistory.SelectedNotFocusedBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._VolumeHistory.Size = new System.Drawing.Size(539, 463);
            this._VolumeHistory.TabIndex = 38;
            this._VolumeHistory.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTip;
            this._VolumeHistory.PropertySelected += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertySelectedEventHandler(this._VolumeHistory_PropertySelected);
            this._VolumeHistory.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._VolumeHistory_PropertyChanged);
            this._VolumeHistory.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._VolumeHistory_HyperLinkPropertyClicked);
            // 
            // _SaveTableLayoutPanel
            // 
            this._SaveTableLayoutPanel.AutoSize = true;
            this._SaveTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SaveTableLayoutPanel.ColumnCount = 4;
            this._SaveTableLayoutPanel.ColumnStyles.Clear();
            this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._SaveTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this._SaveTableLayoutPanel.Controls.Add(this._PrintButton, 0, 0);
            this._SaveTableLayoutPanel.Controls.Add(this._AddReminderButton, 1, 0);
            this._SaveTableLayoutPanel.Controls.Add(this._UndoButton, 2, 0);
            this._SaveTableLayoutPanel.Controls.Add(this._SaveButton, 3, 0);
            // 
            // _PrintButton
            // 
            this._PrintButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._PrintButton.AutoSize = true;
            this._PrintButton.Location = new System.Drawing.Point(1, 3);
            this._PrintButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._PrintButton.Name = "_PrintButton";
            this._PrintButton.Size = new System.Drawing.Size(58, 23);
            this._PrintButton.TabIndex = 34;
            this._PrintButton.Text = "Print";
            this._PrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._PrintButton.UseVisualStyleBackColor = true;
            this._PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Location = new System.Drawing.Point(128, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Size = new System.Drawing.Size(58, 23);
            this._SaveButton.TabIndex = 0;
            this._SaveButton.Text = "Save";
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _AddReminderButton
            // 
            this._AddReminderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._AddReminderButton.AutoSize = true;
            this._AddReminderButton.AutoSize = true;
            this._AddReminderButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this._AddReminderButton.Image = Shared.Properties.Resources.reminder;
            this._AddReminderButton.Name = "_AddReminderButton";
            this._AddReminderButton.Size = new System.Drawing.Size(58, 23);
            this._AddReminderButton.TabIndex = 0;
            this._AddReminderButton.Text = "Add Reminder";
            this._AddReminderButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddReminderButton.UseVisualStyleBackColor = true;
            this._AddReminderButton.Click += new System.EventHandler(this._AddReminderButton_Click);
            // 
            // _UndoButton
            // 
            this._UndoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._UndoButton.AutoSize = true;
            this._UndoButton.Location = new System.Drawing.Point(63, 3);
            this._UndoButton.Name = "_UndoButton";
            this._UndoButton.Size = new System.Drawing.Size(59, 23);
            this._UndoButton.TabIndex = 1;
            this._UndoButton.Text = "Undo";
            this._UndoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UndoButton.UseVisualStyleBackColor = true;
            this._UndoButton.Click += new System.EventHandler(this._UndoButton_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(474, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Volume History:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _CountGridContextMenuStrip
            // 
            this._CountGridContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkAllCountToolStripMenuItem,
            this.uncheckAllCountsToolStripMenuItem});
            this._CountGridContextMenuStrip.Name = "_countGridContextMenuStrip";
            this._CountGridContextMenuStrip.Size = new System.Drawing.Size(179, 48);
            // 
            // checkAllCountToolStripMenuItem
            // 
            this.checkAllCountToolStripMenuItem.Name = "checkAllCountToolStripMenuItem";
            this.checkAllCountToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.checkAllCountToolStripMenuItem.Text = "Check All Counts";
            // 
            // uncheckAllCountsToolStripMenuItem
            // 
            this.uncheckAllCountsToolStripMenuItem.Name = "uncheckAllCountsToolStripMenuItem";
            this.uncheckAllCountsToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.uncheckAllCountsToolStripMenuItem.Text = "Uncheck All Counts";
            // 
            // _AddCountContextMenuStrip
            // 
            this._AddCountContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._AddCountSummary,
            this._AddCountDetails});
            this._AddCountContextMenuStrip.Name = "_AddCountContextMenuStrip";
            this._AddCountContextMenuStrip.Size = new System.Drawing.Size(187, 48);
            // 
            // _AddCountSummary
            // 
            this._AddCountSummary.Name = "_AddCountSummary";
            this._AddCountSummary.Size = new System.Drawing.Size(186, 22);
            this._AddCountSummary.Text = "Add Count Summary";
            // 
            // _AddCountDetails
            // 
            this._AddCountDetails.Name = "_AddCountDetails";
            this._AddCountDetails.Size = new System.Drawing.Size(186, 22);
            this._AddCountDetails.Text = "Add Count Details";
            // 
            // StationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 512);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StationForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Document;
            this.Text = "Station Details";
            this.Shown += new System.EventHandler(this.StationForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._StationPropertyGrid)).EndInit();
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._VolumeHistory)).EndInit();
            this._SaveTableLayoutPanel.ResumeLayout(false);
            this._SaveTableLayoutPanel.PerformLayout();
            this._CountGridContextMenuStrip.ResumeLayout(false);
            this._AddCountContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Properties
        private StationSummaryCount _CurrentCount;
        /// <summary>
        /// The setter detaches from the old count before switching and attaches to the new one, so
        /// only the selected count's property changes rebuild the volume history.
        /// </summary>
        private StationSummaryCount CurrentCount
        {
            get
            {
                return this._CurrentCount;
            }
            set
            {
                if (CurrentCount != null)
                {
                    _CurrentCount.PropertyChanged -= _CurrentCount_PropertyChanged;
                }

                this._CurrentCount = value;

                if (CurrentCount != null)
                {
                    _CurrentCount.PropertyChanged += new PropertyChangedEventHandler(_CurrentCount_PropertyChanged);
                }
            }
        }

        private Station _CurrentStation;
        /// <summary>
        /// Handlers are detached and re-attached through StationDataManager.CurrentStation rather
        /// than the old and new values. The setter therefore expects the assigned value to be the
        /// manager's current station.
        /// </summary>
        private Station CurrentStation
        {
            get
            {
                return _CurrentStation;
            }
            set
            {
                if (_CurrentStation != null)
                {
                    this.StationDataManager.CurrentStation.CustomFields.CustomData.DirtyStateChanged -= CustomData_DirtyStateChanged;
                    this.StationDataManager.CurrentStation.CustomFields.CustomFieldsDefinitionChanged -= CustomFields_CustomFieldsDefinitionChanged;
                }
                _CurrentStation = value;
                // Runs even when the value is null, so the grid then shows its "No Station
                // Selected" placeholder and the Save and Undo buttons are disabled.
                PopulateStationPropertyGrid();
                if (CurrentStation != null)
                {
                    this.StationDataManager.CurrentStation.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
                    this.StationDataManager.CurrentStation.CustomFields.CustomFieldsDefinitionChanged += CustomFields_CustomFieldsDefinitionChanged;
                }
            }
        }

        private StationDataManager _StationDataManager;
        /// <summary>
        /// The reference check keeps a reassignment of the same manager from subscribing twice. The
        /// old manager is unsubscribed and the grid cleared before the new manager is subscribed
        /// and its station loaded.
        /// </summary>
        private StationDataManager StationDataManager
        {
            get
            {
                return this._StationDataManager;
            }
            set
            {
                if (this._StationDataManager != value)
                {
                    if (this._StationDataManager != null)
                    {
                        this._StationDataManager.CurrentStationChanged -= _StationDataManager_CurrentStationChanged;
                        this.CurrentStation = null;
                    }

                    this._StationDataManager = value;

                    if (this._StationDataManager != null)
                    {
                        this._StationDataManager.CurrentStationChanged += _StationDataManager_CurrentStationChanged;
                        this.CurrentStation = this._StationDataManager.CurrentStation;
                        // Runs after CurrentStation is assigned. Populating the grid has already
                        // set the manager's CurrentCount to the station's first summary count, so
                        // this normally picks up that count.
                        this.CurrentCount = this._StationDataManager.CurrentCount;
                    }
                }
            }
        }

        /// <summary>
        /// Looked up from the current view on every access, so it needs a non-null ViewManager and
        /// its CurrentView.
        /// </summary>
        private RSMapLayer TrafficCountLayer
        {
            get
            {
                return this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficCount];
            }
        }

        private ViewManager _ViewManager;
        /// <summary>
        /// Subscribes to the view manager's Disposed event, so disposing the view also closes this
        /// form. Changing the value moves that subscription.
        /// </summary>
        public ViewManager ViewManager
        {
            get
            {
                return _ViewManager;
            }

            set
            {
                if (_ViewManager != value)
                {
                    if (_ViewManager != null)
                    {
                        _ViewManager.Disposed -= _ViewManager_Disposed;
                    }

                    _ViewManager = value;

                    if (_ViewManager != null)
                    {
                        _ViewManager.Disposed += _ViewManager_Disposed;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Used after Undo and CheckForChanges to refresh the parent's custom field display, which
        /// otherwise keeps showing the discarded values.
        /// </summary>
        public TrafficCountDockParentForm _ParentForm;

        #region Event Handlers for OM related events
        /// <summary>
        /// The sender must be an ICustomFieldTableInstance. Dirty custom data enables Save and Undo
        /// and shows them bold and red; clean data disables them and restores regular ControlText
        /// styling. A new Font is built from the button's current font with only the style changed.
        /// </summary>
        private void CustomData_DirtyStateChanged(object sender, EventArgs e)
        {
            var isDirty = ((ICustomFieldTableInstance)sender).IsDirty;
            this._SaveButton.Enabled = isDirty;
            this._UndoButton.Enabled = isDirty;
            this._SaveButton.Font = new System.Drawing.Font(
                this._SaveButton.Font,
                (isDirty ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular)
            );
            this._SaveButton.ForeColor = isDirty ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
            this._UndoButton.Font = new System.Drawing.Font(this._UndoButton.Font, (isDirty ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular));
            this._UndoButton.ForeColor = isDirty ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
        }
        /// <summary>
        /// When custom field definitions change, the dirty-state handler is attached to the
        /// CustomData of the manager's current station.
        /// </summary>
        private void CustomFields_CustomFieldsDefinitionChanged(object sender, CustomFieldsDefinitionChangedEventArgs e)
        {
            if (this.StationDataManager != null)
                this.StationDataManager.CurrentStation.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
        }

        /// <summary>
        /// Any property change on the selected count rebuilds the whole volume history grid. Errors
        /// are shown to the user and not rethrown.
        /// </summary>
        private void _CurrentCount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                PopulateVolumeHistory();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion Event Handlers for OM related events

        #region Event Handlers
        private void StationForm_Shown(object sender, EventArgs e)
        {
            try
            {
                string functionName = "Shown";

                // Only do the work below if it isn't already in progress
                if (!DelayedEventHandler.DelayedEvent(this, functionName))
                {
                    // Schedules AdjustLabelColumn 500 ms later on the SynchronizationContext
                    // captured here, which is the UI thread's context inside this handler.
                    DelayedEventHandler.DelayedEvent(this, functionName, SynchronizationContext.Current, 500, () =>
                    {
                        _StationPropertyGrid.AdjustLabelColumn();
                    });
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Does nothing when the manager has no current station. Otherwise it raises
        /// PrintStationRequested with the station's database ID.
        /// </summary>
        private void _PrintButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.StationDataManager.CurrentStation == null)
                    return;
                this.OnPrintStationRequested(this.StationDataManager.CurrentStation.ID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Nothing is saved when ValidateUserData finds a duplicate station ID.
        /// </summary>
        private void _SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.ValidateUserData())
                {
                    this.StationDataManager.CurrentStation.Save();
                    _SaveButton.Enabled = false;
                    _UndoButton.Enabled = false;
                    var trafficCountLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.TrafficCount] as BuiltinMapLayer;
                    // The grid is rebuilt after saving so it shows the saved values, and then the
                    // traffic count map layer is told that the station, keyed by UID, was edited.
                    PopulateStationPropertyGrid();
                    trafficCountLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.Edit, this.StationDataManager.CurrentStation.UID);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Opens a modal reminder dialog for the current station's ID. The using block disposes the
        /// dialog when it closes.
        /// </summary>
        private void _AddReminderButton_Click(object sender, EventArgs e)
        {
            try
            {
                var idtoUse = _CurrentStation.ID;
                using (var form = new Roadsoft.Core.ReminderAddForm(this.ViewManager, _CurrentStation.ID))
                    form.ShowDialog();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Discards edits by replacing the manager's current station with a new Station built from
        /// the same ID. Handlers are detached from the old instance first and attached to the new
        /// one, so the discarded object no longer drives the buttons.
        /// </summary>
        private void _UndoButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.StationDataManager.CurrentStation.CustomFields.CustomData.DirtyStateChanged -= CustomData_DirtyStateChanged;
                this.StationDataManager.CurrentStation.CustomFields.CustomFieldsDefinitionChanged -= CustomFields_CustomFieldsDefinitionChanged;
                // The old instance's DataChanged flag is cleared before it is replaced.
                this.StationDataManager.CurrentStation.DataChanged = false;
                this.StationDataManager.CurrentStation = new Station(this.StationDataManager.CurrentStation.ID);
                this.StationDataManager.CurrentStation.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
                this.StationDataManager.CurrentStation.CustomFields.CustomFieldsDefinitionChanged += CustomFields_CustomFieldsDefinitionChanged;
                _SaveButton.Enabled = false;
                _UndoButton.Enabled = false;
                // Rebuilds the station grid and the parent's custom fields so both show the
                // replaced station rather than the discarded edits.
                PopulateStationPropertyGrid();
                _ParentForm.PopulateCustomFields();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Keeps the form in step when the manager switches stations. Assigning CurrentStation
        /// rebuilds the grid. The buttons then follow the new station's DataChanged flag, or are
        /// disabled when there is no station.
        /// </summary>
        private void _StationDataManager_CurrentStationChanged(object sender, EventArgs e)
        {
            try
            {
                this.CurrentStation = this._StationDataManager.CurrentStation;
                if (this.StationDataManager.CurrentStation != null)
                {
                    this.StationDataManager.CurrentStation.CustomFields.CustomFieldsDefinitionChanged += CustomFields_CustomFieldsDefinitionChanged;
                    this.StationDataManager.CurrentStation.CustomFields.CustomData.DirtyStateChanged += CustomData_DirtyStateChanged;
                }
                if (CurrentStation != null)
                {
                    this._SaveButton.Enabled = CurrentStation.DataChanged;
                    this._UndoButton.Enabled = CurrentStation.DataChanged;
                }
                else
                {
                    this._SaveButton.Enabled = false;
                    this._UndoButton.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Mirrors the manager's current count into CurrentCount, so the PropertyChanged
        /// subscription moves to that count.
        /// </summary>
        private void _StationDataManager_CurrentCountChanged(object sender, EventArgs e)
        {
            try
            {
                this.CurrentCount = this._StationDataManager.CurrentCount;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _StationPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Pending station edits are resolved first, so editing the location or deleting
                // never runs with unsaved changes in memory.
                this.CheckForChanges();
                // Only the EditStation and DeleteStation link IDs are handled; other hyperlinks in
                // this grid do nothing.
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)PropertyIDs.EditStation:
                        OnPointEdit();
                        break;

                    case (int)PropertyIDs.DeleteStation:
                        if (_CurrentStation == null)
                        {
                            MessageBox.Show("No Station Selected", "No Station Selected", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            break;
                        }
                        if (MessageBox.Show("Delete this Traffic Count Station?", "Delete Traffic Count Station", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The click handler returns right away and DeleteStation hops back to
                            // the UI thread itself. Exceptions thrown inside the task surface
                            // through the task, not through this method's catch block.
                            System.Threading.Tasks.Task.Run(() =>
                            {
                                DeleteStation();
                            });
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The SettingStn row shows or hides the grid's comment pane according to its displayed
        /// "Yes" or "No" text. Any other property change, for example editing the Memo, enables
        /// Save and Undo.
        /// </summary>
        void _StationPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)PropertyIDs.SettingStn:
                        if (e.PropertyEnum.Property.Value.DisplayString == "Yes")
                        {
                            _StationPropertyGrid.CommentsVisibility = true;
                        }
                        else
                        {
                            _StationPropertyGrid.CommentsVisibility = false;
                        }
                        break;
                    default:
                        _SaveButton.Enabled = true;
                        _UndoButton.Enabled = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Links are dispatched on the Tag strings set in PopulateVolumeHistory. Per-count links
        /// carry the summary count's ID as their property ID.
        /// </summary>
        private void _VolumeHistory_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                this.CheckForChanges();
                switch (e.PropertyEnum.Property.Tag.ToString())
                {
                    case "Delete":
                        if (MessageBox.Show("Delete Traffic Volume History?", "Delete Volume History", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // Deletes the summary count whose ID is the link's property ID, for
                            // the current station.
                            StationSummaryCount.Delete(this.StationDataManager.CurrentStation.ID, e.PropertyEnum.Property.Id);
                            // Clearing LatestADT makes the next station grid build reload it
                            // through GetLatestADT, because that build only queries when the value
                            // is null.
                            this.CurrentStation.LatestADT = null;
                            if (this.CurrentStation != null)
                                this.CurrentStation.RefreshSummaryCounts();
                            this.StationDataManager.UpdateStation();
                        }
                        break;

                    case "Add ADT":

                        if (this.StationDataManager.CurrentStation == null)
                            return;

                        int count = 0;
                        // Derives the ADT from the current count, which
                        // _VolumeHistory_PropertySelected keeps in step with the selected row's
                        // ID. A 24-hour count is used as is; a 48-hour count is halved with
                        // integer division, so 9001 becomes 4500. Any other duration leaves the
                        // count at 0.
                        if (this.StationDataManager.CurrentCount.Duration.Description == "24 Hour")
                            count = this.StationDataManager.CurrentCount.TrafficCount;
                        else if (this.StationDataManager.CurrentCount.Duration.Description == "48 Hour")
                            count = this.StationDataManager.CurrentCount.TrafficCount / 2;
                        DateTime addDate = this.StationDataManager.CurrentCount.StartTime;
                        AddAnADT(count, addDate.Date);
                        break;

                    case "Add Details":
                        // Opens the detail editor only when a new detail count was added. For a
                        // 24- or 48-hour Actual count it sums the detail rows, halving the sum for
                        // 48 hours (10,000 becomes 5,000), and offers to record that as an ADT.
                        if (DetailCountAddForm.AddDetailCount(this.StationDataManager))
                        {
                            using (StationCountDetailForm form = new StationCountDetailForm(this.StationDataManager))
                            {
                                form.ShowDialog(this);
                            }
                            this.StationDataManager.CurrentCount.RefreshDetails();
                            if (this.StationDataManager.CurrentCount.Duration.Description == "24 Hour"
                                || this.StationDataManager.CurrentCount.Duration.Description == "48 Hour")
                            {
                                if (this.StationDataManager.CurrentCount.CountType.Description == "Actual")
                                {
                                    int cnt = 0;
                                    for (int i = 0; i < this.StationDataManager.CurrentCount.CountDetails.Count; i++)
                                    {
                                        cnt += this.StationDataManager.CurrentCount.CountDetails[i].TrafficCount;
                                    }
                                    if (this.StationDataManager.CurrentCount.Duration.Description == "48 Hour")
                                        cnt /= 2;
                                    AskAboutADT(cnt);
                                }
                            }
                            this.StationDataManager.CurrentStation.RefreshSummaryCounts();
                            PopulateVolumeHistory();
                        }
                        break;

                    case "Add Summary":
                        // After a summary count is added, a 24- or 48-hour Actual count offers an
                        // ADT of its total, halved for 48 hours. The history is then reloaded and
                        // redrawn.
                        if (SummaryCountAddEditForm.AddSummaryCount(this.StationDataManager))
                        {
                            if (this.StationDataManager.CurrentCount.Duration.Description == "24 Hour"
                                || this.StationDataManager.CurrentCount.Duration.Description == "48 Hour")
                            {
                                if (this.StationDataManager.CurrentCount.CountType.Description == "Actual")
                                {
                                    int cnt = 0;

                                    if (this.StationDataManager.CurrentCount.Duration.Description == "24 Hour")
                                        cnt = this.StationDataManager.CurrentCount.TrafficCount;
                                    else if (this.StationDataManager.CurrentCount.Duration.Description == "48 Hour")
                                        cnt = this.StationDataManager.CurrentCount.TrafficCount / 2;

                                    AskAboutADT(cnt);
                                }
                            }
                            this.StationDataManager.CurrentStation.RefreshSummaryCounts();
                            PopulateVolumeHistory();
                        }
                        break;

                    case "AddEditCntDtl":
                        // Lookup entry 0 marks an interval or duration that is not set. Details
                        // are only entered once both are defined, because detail rows are laid out
                        // by date and hour for that duration and interval.
                        if (this.StationDataManager.CurrentCount.Interval == Lookups.CountIntervalLookup.GetByID(0))
                        {
                            MessageBox.Show("Define interval before entering traffic counts.", "Interval Not Set", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            break;
                        }
                        else if (this.StationDataManager.CurrentCount.Duration == Lookups.CountDurationLookup.GetByID(0))
                        {
                            MessageBox.Show("Define duration before entering traffic counts.", "Duration Not Set", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            StationCountDetailForm form = new StationCountDetailForm(this.StationDataManager);
                            form.ShowDialog();
                            this.CurrentStation.RefreshSummaryCounts();
                            this.PopulateVolumeHistory();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Labels the in-place button on each row: detail rows get "Delete" and all other rows get
        /// "Edit". This matches what _VolumeHistory_PropertyButtonClicked does for each kind of
        /// row.
        /// </summary>
        void _VolumeHistory_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    if (e.PropertyEnum.Property.Tag == "Detail")
                    {
                        (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Delete";
                    }
                    else (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// A detail row's button deletes that detail after an OK/Cancel confirmation; Cancel leaves
        /// everything unchanged. Any other row's button opens the summary edit form for the
        /// manager's current count. In both cases the history is rebuilt only when something
        /// changed.
        /// </summary>
        void _VolumeHistory_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                CheckForChanges();
                if ((string)e.PropertyEnum.Property.Tag == "Detail")
                {
                    if (MessageBox.Show(this, "The selected traffic count will be deleted.", "Delete Count Detail", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                        return;
                    // Detail rows carry the detail record's own ID (see PopulateVolumeHistory), so
                    // this deletes exactly one detail row.
                    StationDetailCount.Delete(e.PropertyEnum.Property.Id);
                    this.StationDataManager.CurrentCount.CountDetails.RaiseListChangedEvents = true;
                    CurrentStation.RefreshSummaryCounts();
                    PopulateVolumeHistory();
                }
                else if (SummaryCountAddEditForm.EditSummaryCount(this.StationDataManager))
                {
                    this.StationDataManager.CurrentStation.RefreshSummaryCounts();
                    PopulateVolumeHistory();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Makes the count of the selected row current. Non-positive IDs, such as categories, the
        /// add links and settings, are ignored, as is a row that belongs to the count already
        /// current. If no summary ID matches, the first summary count is used, so the station must
        /// have at least one.
        /// </summary>
        void _VolumeHistory_PropertySelected(object sender, VisualHint.SmartPropertyGrid.PropertySelectedEventArgs e)
        {
            if (e.PropertyEnum.Property.Id <= 0)
                return;

            if (e.PropertyEnum.Property.Id == this.StationDataManager.CurrentCount.ID)
                return;


            StationSummaryCount count = CurrentStation.SummaryCounts[0];

            for (int i = 0; i < CurrentStation.SummaryCounts.Count; i++)
            {
                if (e.PropertyEnum.Property.Id == CurrentStation.SummaryCounts[i].ID)
                {
                    count = CurrentStation.SummaryCounts[i];
                    break;
                }
            }
            // The hour lookup is switched to the count's interval before the count becomes
            // current, so hour values are listed for the right interval.
            Lookups.SetCountHourLookupInterval(count.Interval);
            this.StationDataManager.CurrentCount = count;
            _VolumeHistory.SelectedBackColor = Color.DodgerBlue;
        }

        /// <summary>
        /// Only the volume grid's Show Field Comments row is handled; edits to bound count fields
        /// need no handling here.
        /// </summary>
        void _VolumeHistory_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyEnum.Property.Id)
                {
                    case (int)PropertyIDs.SettingVH:
                        if (e.PropertyEnum.Property.Value.DisplayString == "Yes")
                        {
                            _VolumeHistory.CommentsVisibility = true;
                        }
                        else
                        {
                            _VolumeHistory.CommentsVisibility = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }



        /// <summary>
        /// Closes and disposes the form when its view manager goes away, so the form does not
        /// outlive the view it was drawing from.
        /// </summary>
        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            try
            {
                this.Close();
                this.Dispose();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        /// <summary>
        /// Prompts to save or discard pending station edits, then disables Save and Undo and
        /// rebuilds the grid and the parent's custom fields.
        /// </summary>
        public void CheckForChanges()
        {
            // && binds tighter than ||, so the prompt appears when the station has DataChanged
            // set, or whenever Save is enabled, for example after custom data became dirty.
            if (_CurrentStation != null && _CurrentStation.DataChanged || this._SaveButton.Enabled)
            {
                if (MessageBox.Show(this, "Save station changes?  (If you say no, changes will be discarded.)", "Unsaved Station Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _CurrentStation.Save();
                }
                else
                {
                    // "No" calls the station's own Undo, unlike the Undo button, which replaces
                    // the station with a new instance.
                    _CurrentStation.Undo();
                }
                _SaveButton.Enabled = false;
                _UndoButton.Enabled = false;
                PopulateStationPropertyGrid();
                _ParentForm.PopulateCustomFields();
            }
        }

        #region Private Miscellaneous Methods
        private void DeleteStation()
        {
            // Called from a thread-pool task; the body is marshalled onto the UI thread because it
            // updates the map layer.
            this.DoOnUIThread(() =>
            {
                // The UID is read before Delete and then used to remove the matching map shape.
                int uid = _CurrentStation.UID;
                _CurrentStation.Delete();
                this.TrafficCountLayer.DeleteShape(uid, true);
                // The layer update is skipped when the form's ViewManager has already been
                // cleared.
                if (this._ViewManager == null)
                    return;
                this.TrafficCountLayer.Update();
            }, false);
        }

        /// <summary>
        /// Clears the volume grid and rebuilds it from CurrentStation.SummaryCounts. Every row of a
        /// count shares that count's ID, which the selection, hyperlink and button handlers use to
        /// find the count. The Settings category is added only when at least one count exists, and
        /// the first count is then made current.
        /// </summary>
        private void PopulateVolumeHistory()
        {
            int id = 0;
            this._VolumeHistory.Clear();

            if ((CurrentStation.SummaryCounts == null))
            {
                // A null count list gets a single placeholder category; an empty list gets only
                // the two add links.
                this._VolumeHistory.AppendRootCategory(0, "No Count History Available for this Station");
            }
            else
            {
                var PECategory = _VolumeHistory.AppendRootCategory(0, "Traffic Volume Count History");
                PECategory.Property.Comment = "This section contains the history of the traffic volume counts for this Traffic Count Station.";
                // add hyperlinks for Add Count Summary and Add Count Detail
                var PEVolumeHistory = _VolumeHistory.AppendHyperLinkProperty(PECategory, -1, "Add Count Summary...", "You enter a total for Number of Vehicles along with count information like duration, interval, start date, etc.");
                PEVolumeHistory.Property.Tag = "Add Summary";
                PEVolumeHistory = _VolumeHistory.AppendHyperLinkProperty(PECategory, -2, "Add Count Summary with Detail...", "Same as Add Count Summary with the addition of count detail entry which will sum counts to calculate Number of Vehicles.");
                PEVolumeHistory.Property.Tag = "Add Details";
                if (CurrentStation.SummaryCounts.Count > 0)
                {
                    foreach (StationSummaryCount count in CurrentStation.SummaryCounts)
                    {
                        id = count.ID;
                        // The category title is the start date as month/day/year without zero
                        // padding, followed by the duration and interval; null duration or
                        // interval leaves that part blank.
                        var Cat = _VolumeHistory.AppendSubCategory(PECategory, id, count.StartTime.Month.ToString() + "/" + count.StartTime.Day.ToString() + "/" + count.StartTime.Year.ToString() + "    " + count.Duration?.ToString() + "    " + count.Interval?.ToString());
                        PEVolumeHistory = _VolumeHistory.AppendHyperLinkProperty(Cat, id, "Delete...", "Permanently remove this set of counts.");
                        PEVolumeHistory.Property.Tag = "Delete";
                        PEVolumeHistory = _VolumeHistory.AppendHyperLinkProperty(Cat, id, "Add ADT...", "ADT is tied to this set of counts and can be actual or estimated. \nAn ADT added from the ADT tab is always estimated and is tied to the station, not a specific set of counts.");
                        PEVolumeHistory.Property.Tag = "Add ADT";
                        var PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Number of Vehicles", count, "TrafficCountString", "Sum of count detail you entered or if no detail, a total you enter.");
                        // Limits Number of Vehicles to the range 0 to 99999.
                        PropEnum.Property.Value.Validator = new PropertyValidatorMinMaxEx((int)0, (int)99999);
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum.Property.Tag = "Summary";
                        PEVolumeHistory = _VolumeHistory.AppendHyperLinkProperty(PropEnum, id, "Add/Edit Count Detail...", "This will calculate/recalculate Number of Vehicles.");
                        PEVolumeHistory.Property.Tag = "AddEditCntDtl";
                        // Collapsed, so detail rows stay hidden until the user expands Number of
                        // Vehicles.
                        _VolumeHistory.ExpandProperty(PropEnum, false);
                        if (count.HasDetails)
                        {
                            // Header row whose label spells out the column meaning (date, hour) of
                            // the detail rows below.
                            _VolumeHistory.AppendManagedProperty(PropEnum, id, "Date              Hour", typeof(string), "Count", "Counts taken by date and time for the specified duration and interval.");
                            string detail = "";

                            for (int ctr = 0; ctr < count.CountDetails.Count; ctr++)
                            {
                                detail = count.CountDetails[ctr].CountDate.Month.ToString() + "/" + count.CountDetails[ctr].CountDate.Day.ToString() + "/" + count.CountDetails[ctr].CountDate.Year.ToString() + "     " + count.CountDetails[ctr].CountHour?.ToString();
                                // Detail rows use the detail record's ID rather than the count's,
                                // so _VolumeHistory_PropertyButtonClicked can delete that single
                                // detail.
                                var detailpe = _VolumeHistory.AppendProperty(PropEnum, count.CountDetails[ctr].ID, detail, count.CountDetails[ctr], "TrafficCount", "");
                                detailpe.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                                detailpe.Property.Tag = "Detail";
                            }
                        }
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Count Type", count, "CountType", "Type of count that was taken.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Recorder Type", count, "CounterType", "Type of counter that was used.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Date Started", count, "StartTime", "Date and time counts are started.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Date Ended", count, "EndTime", "Date and time counts end.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Duration", count, "Duration", "How long the counts are collected.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Interval", count, "Interval", "Frequency of the counts.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Peak AM Hour", count, "PeakAMHourString", "The peak hour of the count in the AM.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        // Masked as hours and minutes, so the peak hour is entered in 00:00 form.
                        PropEnum.Property.Look = new PropertyMaskedEditLook("00:00");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Peak AM Count", count, "PeakAMCount", "The peak hour count in the AM.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Peak PM Hour", count, "PeakPMHourString", "The peak hour of the count in the PM.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum.Property.Look = new PropertyMaskedEditLook("00:00");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Peak PM Count", count, "PeakPMCount", "The peak hour count in the PM.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Lanes Counted", count, "LaneCounted", "Directional description of which lanes were counted.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Number of Lanes", count, "LanesString", "How many lanes had counts taken.");
                        // Number of Lanes accepts byte values from 0 to 8.
                        PropEnum.Property.Value.Validator = new PropertyValidatorMinMaxEx((byte)0, (byte)8);
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Lane of Travel", count, "LaneOfTravel", "Whether all or a specific lane was counted.");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                        PropEnum = _VolumeHistory.AppendProperty(Cat, id, "Source", count, "Source", "Who collected this count. (Region, County, City, Consultant, etc.)");
                        PropEnum.Property.Feel = _VolumeHistory.GetRegisteredFeel("button");
                    }
                    var PESettings = _VolumeHistory.AppendRootCategory((int)PropertyIDs.Settings, "Settings");
                    PESettings.Property.Comment = "This section allows you to change comment settings.";
                    _VolumeHistory.ExpandProperty(PESettings, false);
                    // Defaults to false, which matches the comment pane hidden in the constructor.
                    PEVolumeHistory = _VolumeHistory.AppendManagedProperty(PESettings, (int)PropertyIDs.SettingVH, "Show Field Comments", typeof(System.Boolean), false, "Show/Hide comments.");
                    PEVolumeHistory.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                    PEVolumeHistory.Property.Tag = "Settings_VH";
                    // Every rebuild makes the first count current again, so selection returns to
                    // the first count after each change.
                    var cnt = CurrentStation.SummaryCounts[0];
                    this.StationDataManager.CurrentCount = cnt;
                }

            }
            this._VolumeHistory.SelectedBackColor = Color.DodgerBlue;
            this._VolumeHistory.AdjustLabelColumn();
            this._VolumeHistory.Refresh();
        }

        /// <summary>
        /// The counter i gives ordinary rows positive IDs starting at 1, while action rows use the
        /// negative PropertyIDs. Save and Undo follow DataChanged, or are disabled with no station.
        /// Latest AADT, AWDT and ADT are loaded from the database when missing and shown read-only.
        /// The volume history is rebuilt at the end.
        /// </summary>
        private void PopulateStationPropertyGrid()
        {
            int i = 1;
            _StationPropertyGrid.Clear();


            if (CurrentStation == null)
            {
                this._SaveButton.Enabled = false;
                this._UndoButton.Enabled = false;
            }
            else
            {
                this._SaveButton.Enabled = CurrentStation.DataChanged;
                this._UndoButton.Enabled = CurrentStation.DataChanged;
            }
            if (CurrentStation == null)
            {
                _StationPropertyGrid.AppendRootCategory(0, "No Station Selected");
            }
            else
            {
                var PECategory = _StationPropertyGrid.AppendRootCategory(i++, "Station Location");
                PECategory.Property.Comment = "This section contains all of the information that locates the Traffic Count Station.";
                var PEStationLocation = _StationPropertyGrid.AppendHyperLinkProperty(PECategory, (int)PropertyIDs.EditStation, "Edit Location...", "Adjust MP of station or change referenced intersection.");

                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, i++, "City/Twp", CurrentStation, "CityTwp", "The city or township where this station is located.");
                PEStationLocation.Property.Value.ReadOnly = true;
                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, i++, "Reference Intersection", CurrentStation, "IntersectionName", "The intersection that the traffic counter is referenced from.");
                PEStationLocation.Property.Value.ReadOnly = true;
                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, i++, "Milepoint", CurrentStation, "MilePoint", "The milepoint that the station is at.");
                PEStationLocation.Property.Value.ReadOnly = true;
                var cat = _StationPropertyGrid.AppendSubCategory(PECategory, 0, "GPS Coordinates");
                PEStationLocation = _StationPropertyGrid.AppendProperty(cat, i++, "GPS Located", CurrentStation, "GPSLocation", "If this station is located via GPS.");
                PEStationLocation.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                PEStationLocation.Property.Value.ReadOnly = true;
                // Latitude and longitude rows appear only for GPS-located stations.
                if (CurrentStation.GPSLocation == true)
                {
                    PEStationLocation = _StationPropertyGrid.AppendProperty(cat, i++, "Latitude", CurrentStation, "Latitude", "Y value used to reference the location of traffic counter.");
                    PEStationLocation.Property.Value.ReadOnly = true;
                    PEStationLocation = _StationPropertyGrid.AppendProperty(cat, i++, "Longitude", CurrentStation, "Longitude", "X value used to reference the location of traffic counter.");
                    PEStationLocation.Property.Value.ReadOnly = true;
                }
                PECategory = _StationPropertyGrid.AppendRootCategory(i++, "Station Information");
                PECategory.Property.Comment = "This section contains Information that is associated with the Traffic Count Station";
                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, i++, "Station ID", CurrentStation, "UserStationID", "The user assigned ID for this station.");
                // Limits the user station ID to 50 characters; its uniqueness is checked on save
                // by ValidateUserData.
                PEStationLocation.Property.Value.Validator = new PropertyValidatorStringLength(50);
                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, i++, "Memo", CurrentStation, "Memo", "Additional information for the traffic station.", new System.Attribute[] { new System.ComponentModel.EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)) });
                PEStationLocation.Property.Look = new PropertyMultilineEditLook();
                PEStationLocation.Property.HeightMultiplier = 3;

                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, i++, "Percent Commercial", CurrentStation, "CommercialString", "Percent of traffic that is considered commercial - allows decimal numbers up to 1/10th of a percent.");
                // Percent commercial accepts decimals from 0 to 100; ValidateUserData rounds it to
                // one place when saving.
                PEStationLocation.Property.Value.Validator = new PropertyValidatorMinMaxEx(decimal.Zero, 100m);
                 
                // Loaded lazily through the manager's station, which is the same object as
                // CurrentStation when the two are in step.
                if (CurrentStation.LatestAADT == null)
                {
                    this.StationDataManager.CurrentStation.LatestAADT = TrafficCount.OM.DAL.OMDAL.StationAADTDAL.GetLatestAADT(this.StationDataManager.CurrentStation.ID);
                }
                string yr = "";
                // A year of 0 means no year, so the label is just "AADT"; a nonzero year Y gives
                // "AADT  - Y".
                if (CurrentStation.LatestAADT.AADTYear != 0)
                {
                    yr = "- " + CurrentStation.LatestAADT.AADTYear.ToString();
                }

                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, (int)PropertyIDs.EditAADT, "AADT  " + yr, CurrentStation.LatestAADT, "AADT", "Average Annual Daily Traffic - the total traffic for a year divided by 365.");
                PEStationLocation.Property.Value.ReadOnly = true;
                
                if (CurrentStation.LatestAWDT == null)
                {
                    this.StationDataManager.CurrentStation.LatestAWDT = TrafficCount.OM.DAL.OMDAL.StationAWDTDAL.GetLatestAWDT(this.StationDataManager.CurrentStation.ID);
                }
                yr = "";
                if (CurrentStation.LatestAWDT.AWDTYear != 0)
                {
                    yr = "- " + CurrentStation.LatestAWDT.AWDTYear.ToString();
                }

                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, (int)PropertyIDs.EditAWDT, "AWDT  " + yr, CurrentStation.LatestAWDT, "AWDT", "Average Weekday Daily Traffic - the total traffic for an average weekday.  An average weekday is based on several typical weekdays (no anomaly such as heavy traffic due to a special public event or light traffic due to inclement weather) selected at random throughout the year.");
                PEStationLocation.Property.Value.ReadOnly = true;
                
                if (CurrentStation.LatestADT == null)
                {
                    this.StationDataManager.CurrentStation.LatestADT = TrafficCount.OM.DAL.OMDAL.StationADTDAL.GetLatestADT(this.StationDataManager.CurrentStation.ID);
                }
                string dt;
                // Year 1 is the year of default(DateTime), so an ADT with no date shows no date
                // suffix.
                if (CurrentStation.LatestADT.ADTDate.Year == 1)
                {
                    dt = "";
                }
                else
                {
                    dt = "- " + CurrentStation.LatestADT.ADTDate.Month.ToString() + "/" + CurrentStation.LatestADT.ADTDate.Day.ToString() + "/" + CurrentStation.LatestADT.ADTDate.Year.ToString();
                }

                PEStationLocation = _StationPropertyGrid.AppendProperty(PECategory, (int)PropertyIDs.EditADT, "ADT  " + dt, CurrentStation.LatestADT, "ADT", "Average Daily Traffic - the total traffic volume during a given period (from 1 to 364 days) divided by the number of days in that period.");
                PEStationLocation.Property.Value.ReadOnly = true;

                // Delete Station is the last row of Station Information and uses a negative ID,
                // which the hyperlink handler dispatches on.
                _StationPropertyGrid.AppendHyperLinkProperty(PECategory, (int)PropertyIDs.DeleteStation, "Delete Station...", "Permanently remove this station.");

                PECategory = _StationPropertyGrid.AppendRootCategory((int)PropertyIDs.Settings, "Settings");
                PECategory.Property.Comment = "This section allows you to change comment settings.";
                _StationPropertyGrid.ExpandProperty(PECategory, false);
                // Comments start visible for this grid, unlike the volume grid.
                PEStationLocation = _StationPropertyGrid.AppendManagedProperty(PECategory, (int)PropertyIDs.SettingStn, "Show Field Comments", typeof(System.Boolean), true, "Show/Hide comments.");
                PEStationLocation.Property.Value.ResetDisplayedValues(true, true, "Yes", false, "No");
                PEStationLocation.Property.Tag = "Settings_Stn";
                _StationPropertyGrid.ExpandProperty(PEStationLocation, false);

                // Rebuilds the volume history for the new station; the first summary count is then
                // made current.
                PopulateVolumeHistory();
                if (CurrentStation.SummaryCounts.Count > 0)
                {
                    var cnt = CurrentStation.SummaryCounts[0];
                    this.StationDataManager.CurrentCount = cnt;
                }
            }
            _StationPropertyGrid.AdjustLabelColumn();
            this._StationPropertyGrid.Refresh();
        }

        /// <summary>
        /// Does nothing without a current station. Otherwise it asks whether to record the given
        /// count as an ADT, dated to the current count's start day.
        /// </summary>
        private void AskAboutADT(int count)
        {
            if (this.StationDataManager.CurrentStation == null)
                return;

            if (MessageBox.Show("Do you want to enter an ADT?", "Enter ADT?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                AddAnADT(count, this.StationDataManager.CurrentCount.StartTime.Date);
            }
        }

        /// <summary>
        /// Builds a StationADT for the current station with the given date and count, linked to the
        /// current count's ID, and opens the ADT form on it. On success it reloads LatestADT and
        /// tells the manager to update the station.
        /// </summary>
        private void AddAnADT(int count, DateTime addDate)
        {
            if (ADTAddEditForm.AddADT(this.StationDataManager, new StationADT(this.StationDataManager.CurrentStation.ID, addDate, count, true, this.StationDataManager.CurrentCount.ID)))
            {
                this.StationDataManager.CurrentStation.LatestADT = TrafficCount.OM.DAL.OMDAL.StationADTDAL.GetLatestADT(this.StationDataManager.CurrentStation.ID);
                this.StationDataManager.UpdateStation();
            }
        }

        /// <summary>
        /// Looks up stations with the same user station ID inside a database transaction and
        /// returns false after showing a message when the ID is taken. It also rounds Commercial to
        /// one decimal place.
        /// </summary>
        private bool ValidateUserData()
        {
            bool ok = true;
            try
            {
                ExecuteDbTransaction(transaction =>
                {
                    using (DataTable dt = DAL.Procs.GetDataTable(transaction, "TCOUNT_GetStationByUserStationID", "@UserStationID", this.StationDataManager.CurrentStation.UserStationID))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // The first column is parsed as the matching station's ID; a value
                            // that does not parse leaves 0.
                            Int32.TryParse(dt.Rows[0][0].ToString(), out int _userStationUID);

                            // && binds tighter than ||. One match with a different station ID and
                            // a non-empty user ID is a duplicate; editing station 12 finds one row
                            // for station 30, so it fails. The same row for station 12 passes. Two
                            // or more matches with a non-empty first user ID always fail. Empty
                            // IDs never fail.
                            if (dt.Rows.Count == 1 && this.StationDataManager.CurrentStation.ID != _userStationUID && dt.Rows[0]["UserStationID"].ToString() != "" || (dt.Rows.Count > 1 && dt.Rows[0]["UserStationID"].ToString() != ""))
                            {
                                ok = false;
                                MessageBox.Show("Station ID already exists.", "Duplicate Station Information", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                    }
                }, CoreUtils.GlobalUserInfo.ConnectionInfo);
                // Math.Round uses banker's rounding by default, so 12.25 becomes 12.2 and 12.35
                // becomes 12.4. This runs even when a duplicate was found.
                _CurrentStation.Commercial = Math.Round(_CurrentStation.Commercial, 1);

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            return ok;
        }

        /// <summary>
        /// Any permission other than ReadWrite counts as no write access. showMessage controls only
        /// whether the user is told.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.TrafficCount] != ModulePermissions.ReadWrite)
            {
                if (showMessage)
                {
                    MessageBox.Show("You do not have write permissions for the Traffice Count Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return false;
            }

            return true;
        }

        #endregion Private Miscellaneous Methods
    }
}
