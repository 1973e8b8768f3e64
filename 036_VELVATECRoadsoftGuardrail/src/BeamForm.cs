/*
 * Shows the beams of the currently selected guardrail in a dockable property grid, and lets the
 * user add, edit and delete them and open the beam, post and block lookup editors. PopulateData is
 * the one place that rebuilds the grid. The constructor, the guardrail selection-changed event and
 * the add, edit and delete handlers each call it after their work. Every grid row of a beam
 * carries that beam's ID, which is how the edit and delete handlers find the beam behind a click.
 * The Guardrail module permission, read once in the constructor, decides whether the grid and the
 * Add and Lookups buttons can be used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Roadsoft.Core;
using System.Runtime.CompilerServices;
using VisualHint.SmartPropertyGrid;
using VELVATEC.Roadsoft.Guardrail.Properties;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Guardrail
{
    class BeamForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Supplies CurrentGuardrailData and raises the selection-changed event that this form
        /// subscribes to in its constructor and unsubscribes from in Dispose.
        /// </summary>
        private GuardrailDataManager _GuardrailDataManager;
        private ViewManager _ViewManager;

        /// <summary>
        /// Holds the beams loaded by the most recent PopulateData call for a selected guardrail;
        /// the delete handler resolves a clicked row's ID against this collection.
        /// </summary>
        private IEnumerable<Beam> _Beams;

        /// <summary>
        /// True whenever the user's Guardrail permission is anything other than Edit, including
        /// view-only.
        /// </summary>
        private bool _ReadOnly;

        /// <summary>
        /// Help texts shown in the grid's comments pane for the matching row of each beam.
        /// </summary>
        private const string MTRL_QTY_HELP = "How many of this type";
        private const string MTRL_SIZE_HELP = "Dimensions of this asset";
        private const string MTRL_DESC_HELP = "Optional user description";
        private const string MTRL_DEL_HELP = "Delete this item from the database. This action cannot be undone.";

        private System.ComponentModel.IContainer components;
        
        public BeamForm(GuardrailDataManager GuardrailDataManager, ViewManager viewmanager)
        {
            // Must run first so the buttons and the grid exist before images are set and handlers
            // are attached below.
            InitializeComponent();

            _AddBeamButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _LookupsButton.Image = VELVATEC.Roadsoft.Guardrail.Properties.Resources.widget_down;
            _GuardrailDataManager = GuardrailDataManager;
            _ViewManager = viewmanager;

            // Keeps the grid in step with the guardrail chosen elsewhere; Dispose removes this
            // handler again.
            _GuardrailDataManager.GuardrailSelectionChanged +=
                _GuardrailDataManager_GuardrailSelectionChanged;

            // Relabels each in-place button to "Edit" whenever the grid shows one.
            _SmartPropertyGrid.InPlaceCtrlVisible += _SmartPropertyGrid_InPlaceCtrlVisible;

            _SmartPropertyGrid.PropertyButtonClicked += _SmartPropertyGrid_PropertyButtonClicked;
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _ReadOnly = false;
            // Only ModulePermissions.Edit leaves the form editable; every other value makes it
            // read-only.
            if (CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Guardrail] != ModulePermissions.Edit)
            {
                _ReadOnly = true;
            }

            // Placed after _ReadOnly is set, because PopulateData enables the Add button only when
            // the form is not read-only.
            PopulateData();
        }

        void BeamForm_Load(object sender, EventArgs e)
        {
            // Read-only mode disables the whole grid, so the edit buttons and delete links can't
            // be used; the Add button is already kept disabled by PopulateData.
            if (_ReadOnly)
            {
                _SmartPropertyGrid.Enabled = false;
            }

            if (_ReadOnly)
            {
                _LookupsButton.Enabled = false;
            }
        }

        private void _MtrlContextMenuButton_Click(object sender, EventArgs e)
        {
            _MtrlContextMenuStrip.Show(Cursor.Position);
        }

        private void _LookupsButton_Click(object sender, EventArgs e)
        {
            // Opens the lookup-type menu at the mouse position, which is in screen coordinates.
            _MtrlContextMenuStrip.Show(Cursor.Position);
        }

        private void _BeamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each menu item passes a table name that must match a case in ShowLookUp; any other
            // name does nothing.
            ShowLookUp("zlkGRAIL_Beam");
        }

        private void _PostToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_Post");
        }

        private void _BlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_Block");
        }

        private void _AddBeamButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a selected guardrail there is nothing to attach a beam to, so a tooltip
                // shows for 2000 ms and no dialog opens.
                if (_GuardrailDataManager.CurrentGuardrailData == null)
                {
                    _ToolTips.Show("No Guardrail Selected", this, _AddBeamButton.Location, 2000);
                    return; 
                }

                using (MaterialForm f = new MaterialForm(MaterialFormLoad.BeamAdd, _GuardrailDataManager.CurrentGuardrailData))
                {
                    f.ShowDialog();
                }
                // Refreshes after the dialog closes whatever its result, so a newly added beam
                // appears.
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        void _GuardrailDataManager_GuardrailSelectionChanged(Guardrail.OM.Guardrail previousGuardrail)
        {
            try
            {
                // Exceptions are shown here rather than passed back to the code that raised the
                // selection event.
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
                if (MessageBox.Show("Delete Beam?",
                    "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                    return;

                // Every row of a beam was appended with beam.ID, so the clicked row's Id is the
                // beam's ID; if no beam matches, First throws and the catch below shows the error.
                int materialID = e.PropertyEnum.Property.Id;
                // hyperlink only exists on specific types, so this matches
                (_Beams.First((Beam grailMaterial) => grailMaterial.ID == materialID)).Delete();
                PopulateData();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _SmartPropertyGrid_InPlaceCtrlVisible(object sender,
            InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Only in-place buttons are relabeled; other in-place controls keep their text.
                if (e.InPlaceCtrl is PropInPlaceButton)
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _SmartPropertyGrid_PropertyButtonClicked(object sender,
            PropertyButtonClickedEventArgs e)
        {
            try
            {
                // The category row and the Quantity, Size and Description rows all use the button
                // feel, so clicking any of them passes the beam ID to the edit dialog.
                using (MaterialForm f = new MaterialForm(MaterialFormLoad.BeamEdit, _GuardrailDataManager.CurrentGuardrailData, e.PropertyEnum.Property.Id))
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
        private void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Resizes the label column each time the mouse enters the grid.
                _SmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void PopulateData()
        {            
            // Disabled before the checks so that any early return leaves Add unusable; it is
            // turned back on only for a selected guardrail in editable mode.
            _AddBeamButton.Enabled = false; 
            _SmartPropertyGrid.Clear();
            if (_GuardrailDataManager.CurrentGuardrailData == null)
            {
                // A single placeholder category with Id 0 stands in for the empty grid.
                _SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected");
                return;
            }
            if (!_ReadOnly) 
            {
                _AddBeamButton.Enabled = true;
            }

            int guardrailLocationID = _GuardrailDataManager.CurrentGuardrailData.ID;
            _Beams = Beam.GetBeams(guardrailLocationID);
            // With no beams for this guardrail, a placeholder category is shown, while Add stays
            // enabled so a first beam can be added.
            if (_Beams.Count() <= 0)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No beams entered");
                return;
            }

            foreach (Beam beam in _Beams)
            {
                // One root category per beam, titled by its beam type description and keyed by the
                // beam's ID.
                var categoryEnumHolder = _SmartPropertyGrid.AppendRootCategory(beam.ID, beam.BeamType.Description);
                categoryEnumHolder.Property.Feel = // don't delete this. this makes it not be a text box.
                    _SmartPropertyGrid.GetRegisteredFeel("button");

                var quantityProperty = _SmartPropertyGrid.AppendProperty(
                    categoryEnumHolder, beam.ID, "Quantity", beam, "Quantity", MTRL_QTY_HELP);
                quantityProperty.Property.Feel = // don't delete this. this makes it not be a text box.
                    _SmartPropertyGrid.GetRegisteredFeel("button");
                var sizeProperty = _SmartPropertyGrid.AppendProperty(
                    categoryEnumHolder, beam.ID, "Size", beam, "Size", MTRL_SIZE_HELP);
                sizeProperty.Property.Feel = // don't delete this. this makes it not be a text box.
                    _SmartPropertyGrid.GetRegisteredFeel("button");
                var descriptionProperty = _SmartPropertyGrid.AppendProperty(
                    categoryEnumHolder, beam.ID, "Description", beam, "Description", MTRL_DESC_HELP);
                descriptionProperty.Property.Feel = // don't delete this. this makes it not be a text box.
                    _SmartPropertyGrid.GetRegisteredFeel("button");
                // The delete link carries the beam ID that the hyperlink handler looks up in
                // _Beams.
                _SmartPropertyGrid.AppendHyperLinkProperty(categoryEnumHolder, beam.ID, 
                    "Delete Beam...", MTRL_DEL_HELP);
            }
            _SmartPropertyGrid.AdjustLabelColumn();
            // Caps a wide label column: a ratio of 0.6 is reset to 0.40, while 0.5 or less is
            // kept.
            if (_SmartPropertyGrid.LabelColumnWidthRatio > .5)
                _SmartPropertyGrid.LabelColumnWidthRatio = .40;
        }

        internal void ShowLookUp(string tableName)
        {
            // The user's permission is passed on, so the lookup editor can limit what the user may
            // change.
            ModulePermissions permission = CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Guardrail];
            switch (tableName)
            {
                case "zlkGRAIL_Beam":
                    EnhancedLookupTableEditForm.EditLookup(VELVATEC.Roadsoft.Guardrail.OM.Lookups.Instance().ModuleType, Guardrail.OM.Lookups.BeamLookup, permission);
                    // Sets the shared ItemsUpdated flag of the lookup list box editors after the
                    // lookup edit form returns.
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkGRAIL_Post":
                    EnhancedLookupTableEditForm.EditLookup(VELVATEC.Roadsoft.Guardrail.OM.Lookups.Instance().ModuleType, Guardrail.OM.Lookups.PostLookup, permission);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
                case "zlkGRAIL_Block":
                    EnhancedLookupTableEditForm.EditLookup(VELVATEC.Roadsoft.Guardrail.OM.Lookups.Instance().ModuleType, Guardrail.OM.Lookups.BlockLookup, permission);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_GuardrailDataManager != null)
                {
                    // Without this, the data manager would keep a reference to the disposed form
                    // and call PopulateData on it at the next selection change.
                    _GuardrailDataManager.GuardrailSelectionChanged -=
                        _GuardrailDataManager_GuardrailSelectionChanged;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamForm));
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._AddBeamButton = new System.Windows.Forms.Button();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._LookupsButton = new System.Windows.Forms.Button();
            this._MtrlContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._BeamToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._BlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._MtrlContextMenuStrip.SuspendLayout();
            this._TableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 39);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(422, 446);
            this._SmartPropertyGrid.TabIndex = 6;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.JumpToNext;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _AddBeamButton
            // 
            this._AddBeamButton.AutoSize = true;
            this._AddBeamButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddBeamButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._AddBeamButton.Location = new System.Drawing.Point(3, 3);
            this._AddBeamButton.Name = "_AddBeamButton";
            this._AddBeamButton.Padding = new System.Windows.Forms.Padding(3);
            this._AddBeamButton.Size = new System.Drawing.Size(88, 29);
            this._AddBeamButton.TabIndex = 7;
            this._AddBeamButton.Text = "Add Beam";
            this._AddBeamButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddBeamButton.UseVisualStyleBackColor = true;
            this._AddBeamButton.Click += new System.EventHandler(this._AddBeamButton_Click);
            // 
            // _LookupsButton
            // 
            this._LookupsButton.AutoSize = true;
            this._LookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._LookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LookupsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._LookupsButton.Location = new System.Drawing.Point(355, 3);
            this._LookupsButton.Name = "_LookupsButton";
            this._LookupsButton.Size = new System.Drawing.Size(70, 30);
            this._LookupsButton.TabIndex = 10;
            this._LookupsButton.Text = "Lookups";
            this._LookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._ToolTips.SetToolTip(this._LookupsButton, "Add or edit lookup data for Beam, Post or Block");
            this._LookupsButton.UseVisualStyleBackColor = true;
            this._LookupsButton.Click += new System.EventHandler(this._LookupsButton_Click);
            // 
            // _MtrlContextMenuStrip
            // 
            this._MtrlContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._BeamToolStripMenuItem,
            this._PostToolStripMenuItem,
            this._BlockToolStripMenuItem});
            this._MtrlContextMenuStrip.Name = "_MtrlContextMenuStrip";
            this._MtrlContextMenuStrip.Size = new System.Drawing.Size(179, 70);
            // 
            // _BeamToolStripMenuItem
            // 
            this._BeamToolStripMenuItem.Name = "_BeamToolStripMenuItem";
            this._BeamToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this._BeamToolStripMenuItem.Text = "Beam Material Type";
            this._BeamToolStripMenuItem.Click += new System.EventHandler(this._BeamToolStripMenuItem_Click);
            // 
            // _PostToolStripMenuItem
            // 
            this._PostToolStripMenuItem.Name = "_PostToolStripMenuItem";
            this._PostToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this._PostToolStripMenuItem.Text = "Post Material Type";
            this._PostToolStripMenuItem.Click += new System.EventHandler(this._PostToolStripMenuItem_Click);
            // 
            // _BlockToolStripMenuItem
            // 
            this._BlockToolStripMenuItem.Name = "_BlockToolStripMenuItem";
            this._BlockToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this._BlockToolStripMenuItem.Text = "Block Material Type";
            this._BlockToolStripMenuItem.Click += new System.EventHandler(this._BlockToolStripMenuItem_Click);
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._AddBeamButton, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._LookupsButton, 2, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(428, 488);
            this._TableLayoutPanel.TabIndex = 11;
            // 
            // BeamForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 488);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._TableLayoutPanel);
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BeamForm";
            this.TabText = "Beams";
            this.Text = "Beam";
            this.Load += new System.EventHandler(this.BeamForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._MtrlContextMenuStrip.ResumeLayout(false);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private Button _AddBeamButton;
        private ToolTip _ToolTips;
        private Button _LookupsButton;
        private ContextMenuStrip _MtrlContextMenuStrip;
        private ToolStripMenuItem _BeamToolStripMenuItem;
        private ToolStripMenuItem _PostToolStripMenuItem;
        private ToolStripMenuItem _BlockToolStripMenuItem;
        private TableLayoutPanel _TableLayoutPanel;

    }
}
