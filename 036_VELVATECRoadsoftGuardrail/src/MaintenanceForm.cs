/*
 * Shows the maintenance records of the currently selected guardrail as a property grid inside a
 * dockable form, with one category per record, editable rows and a delete link. The constructor
 * hooks the data manager's selection change and the grid events, then calls PopulateData, which
 * clears the grid and rebuilds it from Maintenance.GetMaintenanceList. The add, edit and delete
 * handlers each work through a modal ActivityForm or a stored procedure and then call PopulateData
 * again, so the grid is rebuilt rather than patched. The Lookups menu opens lookup table editors
 * through ShowLookUp and flags the shared list box editors to reload their items. Dispose removes
 * the selection handler from the data manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Data.Common;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Guardrail.OM;
using DALRINOR.Common.Search.Providers;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// Guardrail App
    /// Dockable form to display guardrail maintenance and maintenance editing controls
    /// </summary>
    internal class MaintenanceForm : RSLDCBaseDockableForm
    {
        private VELVATEC.Roadsoft.Core.ViewManager _ViewManager;
        /// <summary>
        /// Source of CurrentGuardrailData and of the selection event; the handler added in the
        /// constructor is removed again in Dispose.
        /// </summary>
        private GuardrailDataManager _GuardrailDataManager;
        /// <summary>
        /// When true, Load disables the grid and the Lookups button, and neither PopulateData nor
        /// the selection handler enables the add button.
        /// </summary>
        private bool _ReadOnly;

        //storing the maintenance in a place to be accessed when updates are needed
        private IEnumerable<VELVATEC.Roadsoft.Guardrail.OM.Maintenance> _Maintenance;

        //Constants dealing with Tooltip text.
        private const string MNT_PEOPLE_HELP = "Person or people doing the maintenance";
        /// <summary>
        /// These help strings are passed as the comment text of each grid row, which the grid shows
        /// in its comments pane and tooltips.
        /// </summary>
        private const string MNT_TYPE_HELP = "Type of maintenance needed";
        private const string MNT_REASON_HELP = "Reason for maintenance";
        private const string MNT_AUTH_HELP = "Authorization source of the maintenance";
        private const string MNT_MEMO_HELP = "Any additional detail pertaining to the maintenance";
        private const string MNT_DEL_HELP = "Delete this maintenance item from the database. This action cannot be undone.";

        /// <summary>
        /// Owns the context menu strip and tooltip created with it in InitializeComponent, and is
        /// disposed in Dispose.
        /// </summary>
        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private Button _ContextMenuButton;
        private Button _AddMaintenanceButton;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private ContextMenuStrip _EditLookupsContextMenuStrip;
        private ToolStripMenuItem _EditWorkTypesToolStripMenuItem;
        private ToolStripMenuItem _EditWorkReasonsToolStripMenuItem;
        private ToolStripMenuItem _EditWorkAuthorizationsToolStripMenuItem;
        private ToolTip _ToolTip;


        /// <summary>
        /// Create a Guardrail MaintenanceForm object.
        /// </summary>
        /// <param name="GuardrailDataManager"></param>
        /// <param name="viewManager"></param>
        public MaintenanceForm(GuardrailDataManager GuardrailDataManager, VELVATEC.Roadsoft.Core.ViewManager viewManager, bool readOnly)
        {
            // Must run first because the lines below set images and attach handlers on controls it
            // creates.
            InitializeComponent();

            _ContextMenuButton.Image = global::VELVATEC.Roadsoft.Guardrail.Properties.Resources.widget_down;
            _AddMaintenanceButton.Image = global::VELVATEC.Roadsoft.Shared.Properties.Resources.add;

            _GuardrailDataManager = GuardrailDataManager;
            _ViewManager = viewManager;
            _ReadOnly = readOnly;
            // Removed in Dispose so the data manager stops calling into a disposed form.
            _GuardrailDataManager.GuardrailSelectionChanged += new GuardrailDataManager.CurrentGuardrailChangedEventHandler(_GuardrailDataManager_GuardrailSelectionChanged);

            // Used to relabel every in-place button in the grid as "Edit".
            this._SmartPropertyGrid.InPlaceCtrlVisible +=
              new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler(this._SmartPropertyGrid_InPlaceCtrlVisible);
            this._SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(this._SmartPropertyGrid_PropertyButtonClicked);
            _SmartPropertyGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            // The initial fill reads CurrentGuardrailData.ID, so a current guardrail is expected
            // to exist when the form is created.
            PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
        }


        #region Button Clicks
        /// <summary>
        /// Click on the context menu triangle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ContextMenuButton_Click(object sender, EventArgs e)
        {
            // Opens the menu at the mouse pointer's screen position rather than anchored to the
            // button.
            this._EditLookupsContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Request to edit the types
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _EditWorkTypesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each menu item passes a table name that ShowLookUp compares against its literal
            // strings; a name with no match does nothing.
            ShowLookUp("zlkGRAIL_WorkType");
        }

        /// <summary>
        /// Request to edit the reasons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _EditWorkReasonsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_WorkReason");
        }


        /// <summary>
        /// Request to edit the authorization
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _EditWorkAuthorizationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_WorkAuthorization");
        }


        /// <summary>
        /// Request for a new maintenance item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _AddMaintenanceButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a selected guardrail there is nothing to attach a new record to.
                if (_GuardrailDataManager.CurrentGuardrailData == null) { return; }

                // ShowDialog blocks until the activity form closes, so the PopulateData call below
                // picks up whatever it saved.
                using (ActivityForm activityForm = new ActivityForm(ActivityFormLoad.MaintenanceAdd, _GuardrailDataManager.CurrentGuardrailData))
                {
                    activityForm.ShowDialog();
                }

                //refresh display after making a maintenance change
                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        #endregion


        #region Events

        /// <summary>
        /// Load event for this form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MaintenanceForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A disabled grid blocks the Edit buttons and the delete link; the add button is
                // handled by PopulateData instead.
                if (_ReadOnly) { _SmartPropertyGrid.Enabled = false; }
                if (_ReadOnly) { _ContextMenuButton.Enabled = false; }

            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Action to take when the current grail changes
        /// Init the form to show maintenance for this grail
        /// But first clear the form to show no maintenance yet
        /// </summary>
        /// <param name="previousGuardrail"></param>
        void _GuardrailDataManager_GuardrailSelectionChanged(OM.Guardrail previousGuardrail)
        {
            try
            {
                // The placeholder shows at once; PopulateData below clears it again and replaces
                // it with the new guardrail's records.
                _SmartPropertyGrid.Clear();
                _SmartPropertyGrid.AppendRootCategory(0, "No Maintenance Found");

                // With no selection the add button is disabled and the placeholder stays, and
                // PopulateData is not called.
                if (_GuardrailDataManager.CurrentGuardrailData == null) { _AddMaintenanceButton.Enabled = false; return; }

                // Add is re-enabled only in editable mode.
                if (!_ReadOnly) { _AddMaintenanceButton.Enabled = true; }

                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Delete maintenance item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("Delete Maintenance?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Any answer other than Yes leaves the record untouched.
                if (result != DialogResult.Yes) { return; }

                using (DbConnection connection = DAL.OMDAL.ConnectionProvider.CreateConnection(true))
                {
                    connection.Open();
                    try
                    {
                        // The hyperlink's property Id is the maintenance record ID, because
                        // PopulateData appends every row of a record with m.ID; clicking the link
                        // under record 42 runs the procedure with @ID = 42.
                        DALUtils.Procs.ExecuteNonQuery(connection, "GRAILMaintenance_Delete", "@ID", e.PropertyEnum.Property.Id);
                    }
                    catch (Exception deleteException)
                    {
                        // The wrapped exception reaches the outer catch and is displayed, and
                        // PopulateData is skipped so the grid still shows the record.
                        throw new GuardrailOMException("Failed deleting Guardrail maintenance from the database.", deleteException);
                    }
                    connection.Close();
                }

                // Rebuilding removes the deleted record's category from the grid.
                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Button names and types, etc on this control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, VisualHint.SmartPropertyGrid.InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Only button-style in-place controls are relabelled; other in-place editors keep
                // their own look.
                if (e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton)
                {
                    (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Grid button click event.  Detect and display appropriate form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _SmartPropertyGrid_PropertyButtonClicked(object sender, VisualHint.SmartPropertyGrid.PropertyButtonClickedEventArgs e)
        {
            try
            {
                // All rows of a record share m.ID as their Id, so clicking Edit on any of its
                // Crew, Work Type, Work Reason, Authorization or Memo rows opens the same record.
                using (ActivityForm activityForm = new ActivityForm(ActivityFormLoad.MaintenanceEdit
                    , _GuardrailDataManager.CurrentGuardrailData, e.PropertyEnum.Property.Id))
                {
                    activityForm.ShowDialog(this);
                }

                //refresh the display
                PopulateData(_GuardrailDataManager.CurrentGuardrailData.ID);
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        /// <summary>
        /// Control is being entered.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Re-fits the label column when the pointer enters; PopulateData does the same
                // after a rebuild and also caps the width.
                _SmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex) { ex.DisplayException(this); }
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Populate the contents for this view
        /// </summary>
        /// <param name="grailID"></param>
        private void PopulateData(int grailID)
        {
            //Init so that not in error
            _AddMaintenanceButton.Enabled = false;
            // Clearing first keeps rows of the previous guardrail from mixing with the new ones.
            _SmartPropertyGrid.Clear();

            if (_GuardrailDataManager.CurrentGuardrailData == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected"); return;
            }

            //Enable if can edit
            if (!_ReadOnly) { _AddMaintenanceButton.Enabled = true; }

            VisualHint.SmartPropertyGrid.PropertyEnumerator propEnum;
            int c;


            // populate our list of maintenance for the list
            c = _GuardrailDataManager.CurrentGuardrailData.ID;
            // The query uses the current guardrail's ID; the result is kept in _Maintenance.
            _Maintenance = VELVATEC.Roadsoft.Guardrail.OM.Maintenance.GetMaintenanceList(c);


            // An empty list shows a placeholder; the add button stays enabled in editable mode so
            // the first record can be added.
            if (_Maintenance.Count() <= 0)
            { //message if no maintenance to show
                _SmartPropertyGrid.AppendRootCategory(0, "No maintenance entered");
                return;
            }

            // Each record becomes a root category titled with its work date, with the record ID as
            // category ID.
            foreach (VELVATEC.Roadsoft.Guardrail.OM.Maintenance m in _Maintenance)
            {
                //Init the enumerator
                propEnum = _SmartPropertyGrid.AppendRootCategory(m.ID, m.WorkDate.ToShortDateString());

                //Populate this enumerator
                _SmartPropertyGrid.AppendProperty(propEnum, m.ID, "Crew", m, "Crew", MNT_PEOPLE_HELP).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                // The EditorAttribute attaches the lookup list box editor for this row, and the
                // button feel makes a click raise PropertyButtonClicked, which opens ActivityForm.
                _SmartPropertyGrid.AppendProperty(propEnum, m.ID, "Work Type", m, "WorkType", MNT_TYPE_HELP, new Attribute[] { new EditorAttribute(typeof(WorkTypeLookupListBoxEditor), typeof(UITypeEditor)) }).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                _SmartPropertyGrid.AppendProperty(propEnum, m.ID, "Work Reason", m, "WorkReason", MNT_REASON_HELP, new Attribute[] { new EditorAttribute(typeof(WorkReasonLookupListBoxEditor), typeof(UITypeEditor)) }).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                _SmartPropertyGrid.AppendProperty(propEnum, m.ID, "Authorization", m, "WorkAuth", MNT_AUTH_HELP, new Attribute[] { new EditorAttribute(typeof(WorkAuthorizationLookupListBoxEditor), typeof(UITypeEditor)) }).Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");

                //special provisions that the memo row be allowed to grow up to 3x size
                {
                    VisualHint.SmartPropertyGrid.PropertyEnumerator propEnumMemo;
                    propEnumMemo = _SmartPropertyGrid.AppendProperty(propEnum, m.ID, "Memo", m, "Memo", MNT_MEMO_HELP);
                    propEnumMemo.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
                    // The memo row is drawn three normal row heights tall, with a multiline look
                    // for longer text.
                    propEnumMemo.Property.HeightMultiplier = 3;
                    propEnumMemo.Property.Feel = _SmartPropertyGrid.GetRegisteredFeel("button");
                }

                //Special delete feel
                _SmartPropertyGrid.AppendHyperLinkProperty(propEnum, m.ID, "Delete Maintenance...", MNT_DEL_HELP);
            }

            // If fitting the labels leaves them more than half the width, for example a ratio of
            // 0.6, it is reset to 0.4, leaving 60% for values.
            _SmartPropertyGrid.AdjustLabelColumn();
            if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
            {
                _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
            }

        }



        /// <summary>
        /// Shows a lookup form for editing.
        /// </summary>
        /// <param name="tableName"></param>
        internal void ShowLookUp(string tableName)
        {
            // The user's permissions for the Guardrail module are passed to the lookup editor,
            // which decides what may be changed.
            DALRINOR.Roadsoft.Shared.PCL.ModulePermissions userModulePermissions = VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Guardrail];
            if (tableName == "zlkGRAIL_WorkType")
            {
                VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.WorkTypeLookup, userModulePermissions);
                // ItemsUpdated is static on the shared base editor, so setting it after an edit
                // tells every lookup list box editor, including the three grid editors, that the
                // lookup items changed.
                VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
            }
            else if (tableName == "zlkGRAIL_WorkReason")
            {
                VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.WorkReasonLookup, userModulePermissions);
                VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
            }
            else if (tableName == "zlkGRAIL_WorkAuthorization")
            {
                VELVATEC.Roadsoft.Shared.Forms.EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.WorkAuthorizationLookup, userModulePermissions);
                VELVATEC.Roadsoft.Shared.EnhancedLookup.EnhancedLookupListBoxEditor.ItemsUpdated = true;
            }
        }

        #endregion


        #region Default

        /// <summary>
        /// Cleanup
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Unhooking here pairs with the subscription in the constructor; the null check
                // covers disposal before the field is set.
                if (_GuardrailDataManager != null) { _GuardrailDataManager.GuardrailSelectionChanged -= this._GuardrailDataManager_GuardrailSelectionChanged; }
            }
            // Base disposal runs last, after this form's own components and handlers are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls of this form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MaintenanceForm));
            this._TableLayoutPanel = new TableLayoutPanel();
            this._ContextMenuButton = new Button();
            this._AddMaintenanceButton = new Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._EditLookupsContextMenuStrip = new ContextMenuStrip(this.components);
            this._EditWorkTypesToolStripMenuItem = new ToolStripMenuItem();
            this._EditWorkReasonsToolStripMenuItem = new ToolStripMenuItem();
            this._EditWorkAuthorizationsToolStripMenuItem = new ToolStripMenuItem();
            this._ToolTip = new ToolTip(this.components);
            this._TableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)this._SmartPropertyGrid).BeginInit();
            this._EditLookupsContextMenuStrip.SuspendLayout();
            this.SuspendLayout();

            // _TableLayoutPanel
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._ContextMenuButton, 2, 0);
            this._TableLayoutPanel.Controls.Add(this._AddMaintenanceButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Dock = DockStyle.Fill;
            this._TableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this._TableLayoutPanel.Location = new Point(0, 0);
            this._TableLayoutPanel.Margin = new Padding(0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new Size(353, 422);
            this._TableLayoutPanel.TabIndex = 1;

            // _ContextMenuButton
            this._ContextMenuButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._ContextMenuButton.AutoSize = true;
            this._ContextMenuButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._ContextMenuButton.Location = new Point(288, 0);
            this._ContextMenuButton.Margin = new Padding(0);
            this._ContextMenuButton.Name = "_ContextMenuButton";
            this._ContextMenuButton.Size = new Size(65, 23);
            this._ContextMenuButton.TabIndex = 1;
            this._ContextMenuButton.Text = "Lookups";
            this._ContextMenuButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._ContextMenuButton.UseVisualStyleBackColor = true;
            this._ContextMenuButton.Click += new EventHandler(this._ContextMenuButton_Click);

            // _AddMaintenanceButton
            this._AddMaintenanceButton.AutoSize = true;
            this._AddMaintenanceButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._AddMaintenanceButton.Location = new Point(0, 0);
            this._AddMaintenanceButton.Margin = new Padding(0);
            this._AddMaintenanceButton.Name = "_AddMaintenanceButton";
            this._AddMaintenanceButton.Size = new Size(117, 23);
            this._AddMaintenanceButton.TabIndex = 0;
            this._AddMaintenanceButton.Text = "Add Maintenance";
            this._AddMaintenanceButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._AddMaintenanceButton.UseVisualStyleBackColor = true;
            this._AddMaintenanceButton.Click += new EventHandler(this._AddMaintenanceButton_Click);

            // _SmartPropertyGrid
            this._SmartPropertyGrid.BorderStyle = BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new Point(3, 26);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new Size(347, 393);
            this._SmartPropertyGrid.TabIndex = 1;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new EventHandler(this._SmartPropertyGrid_MouseEnter);

            // _EditLookupsContextMenuStrip
            this._EditLookupsContextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this._EditWorkTypesToolStripMenuItem,
                this._EditWorkReasonsToolStripMenuItem,
                this._EditWorkAuthorizationsToolStripMenuItem});
            this._EditLookupsContextMenuStrip.Name = "EditLookupsContextMenuStrip";
            this._EditLookupsContextMenuStrip.Size = new Size(242, 70);

            // _EditWorkTypesToolStripMenuItem
            this._EditWorkTypesToolStripMenuItem.Name = "_EditWorkTypesToolStripMenuItem";
            this._EditWorkTypesToolStripMenuItem.Size = new Size(241, 22);
            this._EditWorkTypesToolStripMenuItem.Text = "Add/Edit Work Type...";
            this._EditWorkTypesToolStripMenuItem.Click += new EventHandler(this._EditWorkTypesToolStripMenuItem_Click);

            // _EditWorkReasonsToolStripMenuItem
            this._EditWorkReasonsToolStripMenuItem.Name = "_EditWorkReasonsToolStripMenuItem";
            this._EditWorkReasonsToolStripMenuItem.Size = new Size(241, 22);
            this._EditWorkReasonsToolStripMenuItem.Text = "Add/Edit Work Reason...";
            this._EditWorkReasonsToolStripMenuItem.Click += new EventHandler(this._EditWorkReasonsToolStripMenuItem_Click);

            // _EditWorkAuthorizationsToolStripMenuItem
            this._EditWorkAuthorizationsToolStripMenuItem.Name = "_EditWorkAuthorizationsToolStripMenuItem";
            this._EditWorkAuthorizationsToolStripMenuItem.Size = new Size(241, 22);
            this._EditWorkAuthorizationsToolStripMenuItem.Text = "Add/Edit Work Authorizations...";
            this._EditWorkAuthorizationsToolStripMenuItem.Click += new EventHandler(this._EditWorkAuthorizationsToolStripMenuItem_Click);

            // MaintenanceForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(353, 422);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.HideOnClose = true;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaintenanceForm";
            this.TabText = "Maintenance";
            this.Text = "MaintenanceForm";
            this.Load += new EventHandler(this.MaintenanceForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((ISupportInitialize)this._SmartPropertyGrid).EndInit();
            this._EditLookupsContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
