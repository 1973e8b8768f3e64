/*
 * Builds a dockable grid of show/hide switches, one for each culvert field, each bound to a
 * property of the shared CulvertModuleSettings object. The constructor only stores the settings
 * and styles the grid. Every row is added in the Load handler, so the settings must be passed in
 * before the form is first shown. The rows sit under two root categories, "Culvert Identification"
 * and "Culvert Information", with three subcategories among them. Each row is set up the same way:
 * it is bound to a settings property by name, given a checkbox feel and look, and shown as Visible
 * or Hidden. Any exception while building the grid is reported instead of being passed on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Culvert
{
    internal class CulvertFieldSettingsForm : RSLDCBaseDockableForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Settings object that every grid row reads from and writes to. It is the same instance
        /// the dock host receives, so edits made here apply to it directly.
        /// </summary>
        private CulvertModuleSettings _Settings;
        /// <summary>
        /// Grid that holds all the visibility rows. It is filled only in
        /// CulvertFieldSettingsForm_Load.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _CulvFieldSettingsSmartPropertyGrid;
        private TableLayoutPanel Culv_TableLayoutPanel;

        /// <summary>
        /// Stores the settings after InitializeComponent. This has to happen before Load, because
        /// the Load handler binds every row to _Settings.
        /// </summary>
        public CulvertFieldSettingsForm(CulvertModuleSettings settings) : base()
        {
            InitializeComponent();
            _Settings = settings;

            // Sets the grid's editing style. The style name matches the empty comment text that
            // every AppendProperty call below passes.
            _CulvFieldSettingsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments);
        }

        /// <summary>
        /// Runs when the form is first shown; in the dock host that happens through Show on the
        /// dock panel. It appends 24 rows in total: 7 under identification (one of them in the GPS
        /// subcategory) and 17 under information (13 directly, 3 under Miscellaneous and 1 under
        /// Scheduled Maintenance/Inspection Activity).
        /// </summary>
        private void CulvertFieldSettingsForm_Load(object sender, EventArgs e)
        {
            // The try covers the whole build. If one row fails, the rows after it are not added,
            // while the rows already appended stay in the grid.
            try
            {
                VisualHint.SmartPropertyGrid.PropertyEnumerator root = _CulvFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Culvert Identification");
                VisualHint.SmartPropertyGrid.PropertyEnumerator prop;
                VisualHint.SmartPropertyGrid.PropertyEnumerator subcat;

                // The third argument is only the label text. The fifth argument is the settings
                // property the row binds to, and the two can differ, as with "Number of Barrels"
                // and ShowNumberOfCulverts. The property names are strings, so the compiler does
                // not check a renamed or misspelled name; such a name shows up only when this
                // handler runs.
                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "City/Twp", _Settings, "ShowCityTwp", "");
                // These three lines repeat for every row. The registered "checkbox" feel handles
                // editing, the checkbox look handles drawing, and ResetDisplayedValues replaces
                // the displayed texts with Visible and Hidden. A new row needs all four steps to
                // match the others.
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Reference Intersection", _Settings, "ShowReferenceIntersection", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Reference Distance", _Settings, "ShowReferenceDistance", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Milepoint", _Settings, "ShowMilepoint", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Inventory ID", _Settings, "ShowInventoryID", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Waterway", _Settings, "ShowWaterway", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // A subcategory is nested under the current root. The GPS row goes under it rather
                // than directly under Culvert Identification.
                subcat = _CulvFieldSettingsSmartPropertyGrid.AppendSubCategory(root, 0, "GPS");
                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(subcat, 0, "GPS Information", _Settings, "ShowGPSInformation", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Reassigns root, so every row and subcategory appended from here on falls under
                // Culvert Information. The identification category keeps the rows already added.
                root = _CulvFieldSettingsSmartPropertyGrid.AppendRootCategory(0, "Culvert Information");

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Material", _Settings, "ShowMaterialType", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Shape", _Settings, "ShowShape", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Entrance Structure", _Settings, "ShowEntranceStr", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Exit Structure", _Settings, "ShowExitStr", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Description", _Settings, "ShowDescription", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Install Date", _Settings, "ShowInstallDate", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Number of Barrels", _Settings, "ShowNumberOfCulverts", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Skew Angle", _Settings, "ShowSkewAngle", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Length", _Settings, "ShowLength", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Rise", _Settings, "ShowRise", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Width", _Settings, "ShowWidth", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Span", _Settings, "ShowSpan", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(root, 0, "Depth of Cover", _Settings, "ShowDepthOfCover", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Reuses subcat. The three rows up to the next AppendSubCategory land under
                // Miscellaneous, which is itself a child of Culvert Information.
                subcat = _CulvFieldSettingsSmartPropertyGrid.AppendSubCategory(root, 0, "Miscellaneous");
                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(subcat, 0, "Wetland Protection Act", _Settings, "ShowWetlandProtAct", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(subcat, 0, "Inland Lakes Act", _Settings, "ShowInlandLakesAct", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(subcat, 0, "Memo", _Settings, "ShowMemo", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Reuses subcat a second time, for the single Scheduled Maintenance row. This is
                // also the last row in the grid.
                subcat = _CulvFieldSettingsSmartPropertyGrid.AppendSubCategory(root, 0, "Scheduled Maintenance/Inspection Activity");
                prop = _CulvFieldSettingsSmartPropertyGrid.AppendProperty(subcat, 0, "Scheduled Maintenance", _Settings, "ShowSchedMaint", "");
                prop.Property.Feel = _CulvFieldSettingsSmartPropertyGrid.GetRegisteredFeel("checkbox");
                prop.Property.Value.Look = new VisualHint.SmartPropertyGrid.PropertyCheckboxLook();
                prop.Property.Value.ResetDisplayedValues(new string[] { "Visible", "Hidden" });

                // Called last, once every label is in the grid, so the label column is adjusted
                // against the complete set of rows rather than a partial one.
                _CulvFieldSettingsSmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                // Reports the failure through CommonUtils.DisplayException, passing this form
                // along with the exception. Nothing is rethrown, so the form still opens, possibly
                // with only part of the grid.
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Disposes components only on an explicit dispose and only when it was created, then hands
        /// off to the base dockable form.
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
        /// The grid is anchored on all four sides inside a single-cell table layout that fills the
        /// form, so it grows with the pane. CloseButton, CloseButtonVisible and ControlBox are all
        /// turned off, so the user cannot close the pane alone; the dock host closes it in its
        /// FormClosing handler. The handler that builds the grid is wired to Load at the end of
        /// this method.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CulvertFieldSettingsForm));
            _CulvFieldSettingsSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            Culv_TableLayoutPanel = new TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)_CulvFieldSettingsSmartPropertyGrid).BeginInit();
            Culv_TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CulvFieldSettingsSmartPropertyGrid
            // 
            _CulvFieldSettingsSmartPropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _CulvFieldSettingsSmartPropertyGrid.BorderStyle = BorderStyle.None;
            _CulvFieldSettingsSmartPropertyGrid.CommentsHeight = 70;
            _CulvFieldSettingsSmartPropertyGrid.DisabledForeColor = Color.RoyalBlue;
            _CulvFieldSettingsSmartPropertyGrid.GridColor = Color.LightSteelBlue;
            _CulvFieldSettingsSmartPropertyGrid.LabelColumnWidthRatio = 0.3;
            _CulvFieldSettingsSmartPropertyGrid.Location = new Point(3, 4);
            _CulvFieldSettingsSmartPropertyGrid.Margin = new Padding(3, 4, 3, 4);
            _CulvFieldSettingsSmartPropertyGrid.Name = "_CulvFieldSettingsSmartPropertyGrid";
            _CulvFieldSettingsSmartPropertyGrid.PropertyLabelBackColor = Color.WhiteSmoke;
            _CulvFieldSettingsSmartPropertyGrid.PropertyValueBackColor = SystemColors.Window;
            _CulvFieldSettingsSmartPropertyGrid.SelectedNotFocusedBackColor = Color.LightSteelBlue;
            _CulvFieldSettingsSmartPropertyGrid.Size = new Size(594, 637);
            _CulvFieldSettingsSmartPropertyGrid.TabIndex = 34;
            _CulvFieldSettingsSmartPropertyGrid.Text = "Field Visibility";
            _CulvFieldSettingsSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            // 
            // Culv_TableLayoutPanel
            // 
            Culv_TableLayoutPanel.ColumnCount = 1;
            Culv_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            Culv_TableLayoutPanel.Controls.Add(_CulvFieldSettingsSmartPropertyGrid, 0, 0);
            Culv_TableLayoutPanel.Dock = DockStyle.Fill;
            Culv_TableLayoutPanel.Location = new Point(0, 0);
            Culv_TableLayoutPanel.Margin = new Padding(3, 4, 3, 4);
            Culv_TableLayoutPanel.Name = "Culv_TableLayoutPanel";
            Culv_TableLayoutPanel.RowCount = 1;
            Culv_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            Culv_TableLayoutPanel.Size = new Size(600, 645);
            Culv_TableLayoutPanel.TabIndex = 35;
            // 
            // CulvertFieldSettingsForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(600, 645);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(Culv_TableLayoutPanel);
            this.Font = new Font("Segoe UI", 10F);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CulvertFieldSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TabText = "Field Visibility";
            this.Text = "Field Visibility";
            this.Load += new EventHandler(CulvertFieldSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)_CulvFieldSettingsSmartPropertyGrid).EndInit();
            Culv_TableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
