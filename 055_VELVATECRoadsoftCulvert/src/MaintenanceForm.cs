/*
 * Shows the maintenance records of the currently selected culvert in a property grid and lets the
 * user add, edit and delete them and edit the three lookup tables behind them. Selection and
 * maintenance-change events from the culvert data manager drive PopulateData, which rebuilds the
 * grid from Maintenance.GetMaintenanceList with one root category per run of equal dates. Adding
 * and editing go through a modal ActivityForm. After an add or a delete, the culvert map layer is
 * told the current culvert's geometry changed and the grid is rebuilt. When an add dialog's accept
 * button is clicked, MaintenanceFormUpdated may move the culvert's DateBuilt forward to the
 * maintenance date, both in the Culvert row and in the in-memory object. Without write permission
 * on the Culvert module, the constructor disables the add button, the lookups button and the grid.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Performance;
using DALRINOR.Common.Extensions.PCL; // CreateConnection(bool)
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using System.Windows.Forms;
using System.Diagnostics;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using System.Drawing;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
#endregion

namespace VELVATEC.Roadsoft.Culvert
{
    internal class MaintenanceForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Set once in the constructor, which also resolves the culvert layer from its current
        /// view.
        /// </summary>
        private ViewManager _ViewManager;

        private CulvertDataManager _CulvertDataManager;
        /// <summary>
        /// Fixed at construction from the view current at that time. After adds and deletes,
        /// DataUpdated is called on it with the current culvert's UID.
        /// </summary>
        private BuiltinMapLayer _CulvertLayer;

        /// <summary>
        /// Holds the list from the last PopulateData call. The delete handler looks up the clicked
        /// ID here, so this list must match what the grid shows.
        /// </summary>
        private IEnumerable<OM.PCL.Maintenance> _MaintenanceItems;

        #region Constructor
        /// <summary>
        /// Only viewManager is null-checked. CulvertDataManager must also be non-null, because
        /// PopulateData reads it before the constructor returns.
        /// </summary>
        public MaintenanceForm(CulvertDataManager CulvertDataManager, ViewManager viewManager)
        {
            if (viewManager == null)
            {
                throw new ArgumentNullException("viewManager");
            }

            InitializeComponent();
            _ContextMenuButton.Image = Properties.Resources.widget_down;
            _AddMaintenanceButton.Image = Shared.Properties.Resources.add;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            // Assigning through the property instead of the field is what subscribes this form to
            // the manager's events.
            DataManager = CulvertDataManager;

            _ViewManager = viewManager;

            // Direct cast: throws InvalidCastException if the view's culvert layer is not a
            // BuiltinMapLayer.
            _CulvertLayer = (BuiltinMapLayer)viewManager.CurrentView.MapLayers[RoadsoftLayerType.Culvert];

            _SmartPropertyGrid.InPlaceCtrlVisible += new PropertyGrid.InPlaceCtrlVisibleEventHandler(_SmartPropertyGrid_InPlaceCtrlVisible);
            _SmartPropertyGrid.PropertyButtonClicked += new PropertyGrid.PropertyButtonClickedEventHandler(_SmartPropertyGrid_PropertyButtonClicked);
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);

            // The grid is filled before the permission check, so users without write access still
            // see the records, but in a disabled grid.
            PopulateData();
            if (!GetWritePermissions(false))
            {
                _AddMaintenanceButton.Enabled = false;
                _ContextMenuButton.Enabled = false;
                _SmartPropertyGrid.Enabled = false;
            }
        }
        #endregion

        #region Private properties

        /// <summary>
        /// The setter moves both event subscriptions from the old manager to the new one. Assigning
        /// the same instance does nothing, so handlers are never added twice. Assigning null, as
        /// Dispose does, only unhooks.
        /// </summary>
        CulvertDataManager DataManager
        {
            get
            {
                return _CulvertDataManager;
            }

            set
            {
                if (_CulvertDataManager != value)
                {
                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged -= _CulvertDataManager_CulvertSelectionChanged;
                        _CulvertDataManager.MaintenanceChanged -= _CulvertDataManager_MaintenanceChanged;
                    }
                    _CulvertDataManager = value;
                    if (_CulvertDataManager != null)
                    {
                        _CulvertDataManager.CulvertSelectionChanged += _CulvertDataManager_CulvertSelectionChanged;
                        _CulvertDataManager.MaintenanceChanged += _CulvertDataManager_MaintenanceChanged;
                    }
                }
            }
        }
        #endregion
        #region UI Event Handlers
        /// <summary>
        /// The menu opens at the mouse position, not anchored to the button.
        /// </summary>
        private void ContextMenuButton_Click(object sender, EventArgs e)
        {
            _EditLookupsContextMenuStrip.Show(Cursor.Position);
        }
        private void _AddMaintenanceButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no culvert selected the click does nothing. ActivityForm needs a culvert to
                // attach the record to.
                if (_CulvertDataManager.CurrentCulvertData == null)
                    return;

                using (ActivityForm f = new ActivityForm(ActivityFormLoad.MaintenanceAdd, _CulvertDataManager.CurrentCulvertData))
                {
                    ((Button)f.AcceptButton).Click += MaintenanceFormUpdated;
                    f.ShowDialog();
                }
                // Runs after the dialog closes whether it was accepted or cancelled.
                _CulvertLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.Geometry, _CulvertDataManager.CurrentCulvertData.UID);
                _SmartPropertyGrid.Clear();
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The grid is reset to a placeholder first. If the selection became null, that placeholder
        /// stays, because PopulateData is skipped. Only the add button is re-evaluated here, and it
        /// is enabled only when a culvert is selected and the user has write permission.
        /// </summary>
        void _CulvertDataManager_CulvertSelectionChanged(object sender, EventArgs e)
        {
            ClearSmartPropertyGrid();

            if (_CulvertDataManager.CurrentCulvertData == null || !GetWritePermissions(false))
                _AddMaintenanceButton.Enabled = false;
            else
                _AddMaintenanceButton.Enabled = true;

            if (_CulvertDataManager.CurrentCulvertData != null)
            {
                PopulateData();
            }
        }

        /// <summary>
        /// Errors are shown in a dialog and not passed back to whoever raised MaintenanceChanged.
        /// </summary>
        private void _CulvertDataManager_MaintenanceChanged(object sender, EventArgs e)
        {
            try
            {
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void MaintenanceForm_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Expects the sender to be a Button whose form's first control's first control is the
        /// property grid. Property IDs -2 to -5 must hold the date, activity, activity type and
        /// authorization. The handler returns without changes if the date is empty, unparsable, or
        /// in year 1900 or earlier, or if any of the three lookups has ID 0.
        /// </summary>
        private void MaintenanceFormUpdated(object sender, System.EventArgs e)
        {
            var propertyGrid = (PropertyGrid)((Button)sender).FindForm().Controls[0].Controls[0];

            string date = propertyGrid.FindProperty(-2).Property.Value.GetValue().ToString();
            var activity = (ActivityLookupValue)propertyGrid.FindProperty(-3).Property.Value.GetValue();
            var activityType = (ActivityTypeLookupValue)propertyGrid.FindProperty(-4).Property.Value.GetValue();
            var authorization = (WorkAuthorizationLookupValue)propertyGrid.FindProperty(-5).Property.Value.GetValue();
            // This value is replaced by the TryParse below, which re-parses the string form of the
            // same property.
            DateTime farDate = (DateTime)propertyGrid.FindProperty(-2).Property.Value.GetValue();
            string mainAct = activity.Description;

            if (String.IsNullOrEmpty(date) || !DateTime.TryParse(date, out farDate) || farDate.Year <= 1900)
                return;

            if (activity.ID == 0)
                return;

            if (activityType.ID == 0)
                return;

            if (authorization.ID == 0)
                return;


            // Exact, case-sensitive description match. Other activities never touch DateBuilt.
            if (mainAct.Equals("Install New Culvert") || mainAct.Equals("Replace Culvert"))
            {
                // DateBuilt only moves forward: a maintenance date earlier than or equal to the
                // stored build date leaves it unchanged.
                if (_CulvertDataManager.CurrentCulvertData.DateBuilt < farDate)
                {
                    using (var cn = OM.PCL.DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                    {
                        cn.Open();
                        using (var trans = cn.BeginTransaction())
                        {
                            try
                            {
                                // The date is passed as a yyyy-MM-dd string, so any time of day is
                                // dropped. On failure the transaction is rolled back and the error
                                // is rethrown wrapped in CulvertOMException.
                                DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(trans, @"UPDATE Culvert
                           SET DateBuilt = @MaintDate
                           WHERE ID = @CulvertID",
                                    "@MaintDate", String.Format(@"{0:yyyy-MM-dd}", farDate),
                                    "@CulvertID", _CulvertDataManager.CurrentCulvertData.ID);

                                trans.Commit();
                            }
                            catch (Exception ex)
                            {
                                trans.Rollback();
                                throw new CulvertOMException("Failed updating Culvert build date.", ex);
                            }
                        }
                        cn.Close();
                    }
                    // The in-memory culvert is updated only after the commit succeeds, and is then
                    // saved through the object model as well.
                    _CulvertDataManager.CurrentCulvertData.DateBuilt = farDate;
                    _CulvertDataManager.CurrentCulvertData.Save();
                }
            }
        }

        /// <summary>
        /// Replaces the default caption of every in-place button in the grid with "Edit".
        /// </summary>
        void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Use 'Edit' for button text
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// The property Id is the maintenance ID that PopulateData gave every row of a record, so
        /// the dialog opens that record. The grid is rebuilt after the dialog closes, whatever its
        /// result.
        /// </summary>
        void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                using (ActivityForm f = new ActivityForm(ActivityFormLoad.MaintenanceEdit,
                                                          _CulvertDataManager.CurrentCulvertData,
                                                          e.PropertyEnum.Property.Id))
                {
                    f.ShowDialog(this);
                }
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // Confirm
                if(MessageBox.Show("Delete Maintenance?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    return;

                // Drop
                int maintenanceId = e.PropertyEnum.Property.Id;
                // First throws InvalidOperationException if the ID is not in the cached list. The
                // catch below reports it, and nothing is deleted.
                OM.PCL.Maintenance maint = _MaintenanceItems.First(maint1 => maint1.ID == maintenanceId);
                maint.Delete();

                // Re-Populate grid
                _CulvertLayer.DataUpdated(LayerDataUpdatedEventArgs.UpdateType.Geometry,
                                                                        _CulvertDataManager.CurrentCulvertData.UID);
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Refits the label column on hover. Errors here are reported, while the form-level handler
        /// below has no catch.
        /// </summary>
        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                _SmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void MaintenanceForm_MouseEnter(object sender, EventArgs e)
        {
            _SmartPropertyGrid.AdjustLabelColumn();
        }

        private void _EditLookupsButton_Click(object sender, EventArgs e)
        {
            _EditLookupsContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
        }

        /// <summary>
        /// The string must match a case in ShowLookUp exactly, or no editor opens. This item edits
        /// the Activity table.
        /// </summary>
        private void _EditWorkTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkCULV_Activity");
        }

        /// <summary>
        /// Edits the Activity Type table.
        /// </summary>
        private void _EditWorkReasonsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkCULV_ActivityType");
        }


        /// <summary>
        /// Edits the Work Authorization table.
        /// </summary>
        private void _EditWorkAuthorizationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkCULV_WorkAuthorization");
        }
        #endregion

        /// <summary>
        /// Records are grouped by comparing the full Date.ToString() of each record with the
        /// previous one. The header, however, shows only the short date. Dates A, A, B give two
        /// categories; A, B, A give three. Two records on the same day with different times get two
        /// headers with the same label. Each record adds five rows that share maint.ID as their
        /// property Id.
        /// </summary>
        public void PopulateData()
        {
            
            _SmartPropertyGrid.Clear();
            // The grid shows a single "No Culvert Selected" category and the cached list is left
            // as it was.
            if (_CulvertDataManager.CurrentCulvertData == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Culvert Selected");
                return;
            }

            _MaintenanceItems = OM.PCL.Maintenance.GetMaintenanceList(_CulvertDataManager.CurrentCulvertData.ID);

            if (_MaintenanceItems.Count() > 0)
            {
                string last = "";
                PropertyEnumerator c2 = null;
                foreach (var maint in _MaintenanceItems)
                {
                    if (last != maint.Date.ToString())
                    {
                        c2 = _SmartPropertyGrid.AppendRootCategory(0, maint.Date.ToShortDateString());
                        last = maint.Date.ToString();
                    }

                    // Activity and Authorization rows carry PropertyValueDisplayedAs with their
                    // lookup values, and Activity Type does not. The "button" feel gives every row
                    // an in-place button that raises PropertyButtonClicked.
                    _SmartPropertyGrid.AppendManagedProperty(c2, maint.ID, "Activity",
                            typeof(string), maint.Activity.Description, "", new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Lookups.ActivityLookup.ToArray()) }).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    _SmartPropertyGrid.AppendManagedProperty(c2, maint.ID, "Activity Type",
                        typeof(string), maint.ActivityType.Description, "").Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    _SmartPropertyGrid.AppendManagedProperty(c2, maint.ID, "Authorization",
                        typeof(string), maint.Authorization.Description, "", new Attribute[] { new PropertyValueDisplayedAsAttribute(false, Lookups.WorkAuthorizationLookup.ToArray()) }).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                    var memoProp = _SmartPropertyGrid.AppendManagedProperty(c2, maint.ID, "Memo",
                        typeof(string), maint.Memo.ToString(), "");
                    // The memo is shown as a multiline editor three rows tall and also opens the
                    // edit dialog through its button.
                    memoProp.Property.Look = new PropertyMultilineEditLook();
                    memoProp.Property.HeightMultiplier = 3;
                    memoProp.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                    
                    // Clicking this link raises HyperLinkPropertyClicked, which deletes the record
                    // after confirmation.
                    _SmartPropertyGrid.AppendHyperLinkProperty(c2, maint.ID,
                        "Delete Maintenance...", "");
                }
            }
            else
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No maintanence items entered");
            }
        }

        /// <summary>
        /// Used on selection change. Its placeholder text differs from PopulateData's empty-list
        /// text.
        /// </summary>
        private void ClearSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();
            _SmartPropertyGrid.AppendRootCategory(0, "No Maintenance Items Found");
        }

        /// <summary>
        /// Opens the lookup editor with the user's Culvert module permissions, then refreshes that
        /// lookup so later grid rebuilds and dialogs read current values. An unknown table name
        /// falls through and does nothing.
        /// </summary>
        private void ShowLookUp(string tableName)
        {

            #region Show Lookup Form
            ModulePermissions modulePermissions = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert];

            switch (tableName)
            {
                case "zlkCULV_Activity":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.ActivityLookup, modulePermissions);
                    Lookups.ActivityLookup.Refresh();
                    break;
                case "zlkCULV_ActivityType":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.ActivityTypeLookup, modulePermissions);
                    Lookups.ActivityTypeLookup.Refresh();
                    break;
                case "zlkCULV_WorkAuthorization":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.WorkAuthorizationLookup, modulePermissions);
                    Lookups.WorkAuthorizationLookup.Refresh();
                    break;
                default:
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Returns true only for exactly ModulePermissions.Write; any other value is treated as no
        /// access. Every call in this form passes false, so no message is shown.
        /// </summary>
        private bool GetWritePermissions(bool showMessage)
        {
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Culvert] != ModulePermissions.Write)
            {
                if (showMessage)
                    System.Windows.Forms.MessageBox.Show("You do not have write permissions for the Culvert Layer",
                        "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Assigning null to DataManager unhooks both manager events, so the manager no longer
        /// calls into a disposed form. Any failure while unhooking is written to Trace and does not
        /// stop base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                try
                {
                    if (_CulvertDataManager != null)
                    {
                        DataManager = null;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Unhooking _CulvertDataManager events: " + ex.ToString(),
                        typeof(MaintenanceForm).Name);
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the context menu and tooltip, which are disposed along with it in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel _TableLayoutPanel;
        private PropertyGrid _SmartPropertyGrid;
        private Button _AddMaintenanceButton;
        private Button _ContextMenuButton;
        private ContextMenuStrip _EditLookupsContextMenuStrip;
        private ToolStripMenuItem _EditWorkTypesToolStripMenuItem;
        private ToolStripMenuItem _EditWorkReasonsToolStripMenuItem;
        private ToolStripMenuItem _EditWorkAuthorizationsToolStripMenuItem;
        private ToolTip _ToolTip;

        /// <summary>
        /// Builds a two-row table: the add and lookups buttons on top, and the grid spanning all
        /// three columns below. Must run before the constructor touches any of these controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._ContextMenuButton = new System.Windows.Forms.Button();
            this._AddMaintenanceButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._EditLookupsContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._EditWorkTypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._EditWorkReasonsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._EditWorkAuthorizationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._EditLookupsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._ContextMenuButton, 2, 0);
            this._TableLayoutPanel.Controls.Add(this._AddMaintenanceButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(406, 412);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _ContextMenuButton
            // 
            this._ContextMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._ContextMenuButton.AutoSize = true;
            this._ContextMenuButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ContextMenuButton.Location = new System.Drawing.Point(341, 0);
            this._ContextMenuButton.Margin = new System.Windows.Forms.Padding(0);
            this._ContextMenuButton.Name = "_ContextMenuButton";
            this._ContextMenuButton.Size = new System.Drawing.Size(65, 23);
            this._ContextMenuButton.TabIndex = 1;
            this._ContextMenuButton.Text = "Lookups";
            this._ContextMenuButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTip.SetToolTip(this._ContextMenuButton, "Add or edit lookup data for Activity, Activity Type, or Work Authorization.");
            this._ContextMenuButton.UseVisualStyleBackColor = true;
            this._ContextMenuButton.Click += new System.EventHandler(this.ContextMenuButton_Click);
            // 
            // _AddMaintenanceButton
            // 
            this._AddMaintenanceButton.AutoSize = true;
            this._AddMaintenanceButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddMaintenanceButton.Location = new System.Drawing.Point(0, 0);
            this._AddMaintenanceButton.Margin = new System.Windows.Forms.Padding(0);
            this._AddMaintenanceButton.Name = "_AddMaintenanceButton";
            this._AddMaintenanceButton.Size = new System.Drawing.Size(117, 23);
            this._AddMaintenanceButton.TabIndex = 0;
            this._AddMaintenanceButton.Text = "Add Maintenance";
            this._AddMaintenanceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddMaintenanceButton.UseVisualStyleBackColor = true;
            this._AddMaintenanceButton.Click += new System.EventHandler(this._AddMaintenanceButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 63;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 26);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(400, 383);
            this._SmartPropertyGrid.TabIndex = 1;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = ((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes)((VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues)));
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // _EditLookupsContextMenuStrip
            // 
            this._EditLookupsContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._EditWorkTypesToolStripMenuItem,
            this._EditWorkReasonsToolStripMenuItem,
            this._EditWorkAuthorizationsToolStripMenuItem});
            this._EditLookupsContextMenuStrip.Name = "EditLookupsContextMenuStrip";
            this._EditLookupsContextMenuStrip.Size = new System.Drawing.Size(242, 70);
            // 
            // _EditWorkTypesToolStripMenuItem
            // 
            this._EditWorkTypesToolStripMenuItem.Name = "_EditWorkTypesToolStripMenuItem";
            this._EditWorkTypesToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this._EditWorkTypesToolStripMenuItem.Text = "Add/Edit Activity...";
            this._EditWorkTypesToolStripMenuItem.Click += new System.EventHandler(this._EditWorkTypesToolStripMenuItem_Click);
            // 
            // _EditWorkReasonsToolStripMenuItem
            // 
            this._EditWorkReasonsToolStripMenuItem.Name = "_EditWorkReasonsToolStripMenuItem";
            this._EditWorkReasonsToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this._EditWorkReasonsToolStripMenuItem.Text = "Add/Edit Activity Type...";
            this._EditWorkReasonsToolStripMenuItem.Click += new System.EventHandler(this._EditWorkReasonsToolStripMenuItem_Click);
            // 
            // _EditWorkAuthorizationsToolStripMenuItem
            // 
            this._EditWorkAuthorizationsToolStripMenuItem.Name = "_EditWorkAuthorizationsToolStripMenuItem";
            this._EditWorkAuthorizationsToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
            this._EditWorkAuthorizationsToolStripMenuItem.Text = "Add/Edit Work Authorizations...";
            this._EditWorkAuthorizationsToolStripMenuItem.Click += new System.EventHandler(this._EditWorkAuthorizationsToolStripMenuItem_Click);
            // 
            // MaintenanceForm
            // 
            this.AutoHidePortion = 0.999999999D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 412);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.DoubleBuffered = true;
            this.Icon = Properties.Resources.maintenance_icon;
            this.Name = "MaintenanceForm";
            this.Text = "Maintenance";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._EditLookupsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

}
