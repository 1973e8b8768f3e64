/*
 * Shows the blocks of the currently selected guardrail in a dockable panel. Each block appears as
 * a property grid category with Quantity, Size and Description rows and a Delete link.
 * PopulateData clears and rebuilds the whole grid, and it runs on load, on every guardrail
 * selection change, after the add and edit dialogs close and after a delete. The delete handler
 * finds the block in the _Blocks set that PopulateData last loaded. _ReadOnly is fixed in the
 * constructor from the user's guardrail permission and gates the Add button, the grid and the
 * Lookups button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Guardrail.Properties;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Guardrail
{
    public class BlockForm : Shared.RSLDCBaseDockableForm
    {
        #region Fields

        /// <summary>
        /// Supplies the current guardrail and raises GuardrailSelectionChanged. The handler is
        /// attached in the constructor and detached in Dispose.
        /// </summary>
        private GuardrailDataManager _GuardrailDataManager;
        private ViewManager _ViewManager;
        /// <summary>
        /// Blocks loaded by the last PopulateData that reached a selected guardrail. The delete
        /// handler searches this set by ID, so it must match what the grid shows.
        /// </summary>
        private System.Collections.Generic.IEnumerable<OM.Block> _Blocks;
        /// <summary>
        /// True unless the user's guardrail permission is exactly Edit. It is set only in the
        /// constructor, so a permission change needs a new form.
        /// </summary>
        private bool _ReadOnly;

        /// <summary>
        /// Help texts shown in the grid's comments area when the matching row is selected.
        /// </summary>
        private const string MTRL_QTY_HELP = "How many of this type";
        private const string MTRL_SIZE_HELP = "Dimensions of this asset";
        private const string MTRL_DESC_HELP = "Optional user description";
        private const string MTRL_DEL_HELP = "Delete this item from the database. This action cannot be undone.";
        #endregion

        #region Constructors and Destructor

        public BlockForm(GuardrailDataManager guardrailDataManager, Core.ViewManager viewmanager)
        {
            InitializeComponent();

            _AddBlockButton.Image = Shared.Properties.Resources.add;
            _LookupsButton.Image = Properties.Resources.widget_down;
            _GuardrailDataManager = guardrailDataManager;
            _ViewManager = viewmanager;
            // While this handler is attached, the manager holds a reference to this form. Dispose
            // detaches it.
            _GuardrailDataManager.GuardrailSelectionChanged += _GuardrailDataManager_GuardrailSelectionChanged;
            // These two grid events are wired here in code, while HyperLinkPropertyClicked and
            // MouseEnter are wired in InitializeComponent.
            _SmartPropertyGrid.InPlaceCtrlVisible += this._SmartPropertyGrid_InPlaceCtrlVisible;
            _SmartPropertyGrid.PropertyButtonClicked += this._SmartPropertyGrid_PropertyButtonClicked;

            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);

            _ReadOnly = false;
            //if user has none or read only set readonly flag.
            if (Core.CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Guardrail] !=
                DALRINOR.Roadsoft.Shared.PCL.ModulePermissions.Edit)
            {
                _ReadOnly = true;
            }
        }

        #endregion

        #region Instance Methods

        void _MtrlContextMenuStrip_Click(object sender, EventArgs e)
        {
            _MtrlContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Handles the Click event of the _LookupsButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _LookupsButton_Click(object sender, EventArgs e)
        {
            // Opens the menu at the mouse position rather than anchored to the button.
            _MtrlContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Handles the Click event of the _BeamToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _BeamToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This string must match a case label in ShowLookUp exactly, otherwise nothing opens.
            ShowLookUp("zlkGRAIL_Beam");
        }

        /// <summary>
        /// Handles the Click event of the _PostToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _PostToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_Post");
        }

        /// <summary>
        /// Handles the Click event of the _BlockToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void _BlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowLookUp("zlkGRAIL_Block");
        }

        void _AddBlockButton_Click(object sender, EventArgs e)
        {
            try
            {
                // With no guardrail selected, a tooltip shows at the button's location for 2000 ms
                // and no dialog opens.
                if (_GuardrailDataManager.CurrentGuardrailData == null)
                {
                    _ToolTips.Show("No Guardrail Selected", this, _AddBlockButton.Location, 2000);
                    return;
                }

                // Opens modally, and the using block disposes the dialog after it closes. The grid
                // is rebuilt whatever the dialog result, so anything the dialog saved becomes
                // visible.
                using (MaterialForm materialFrm = new MaterialForm(MaterialFormLoad.BlockAdd, _GuardrailDataManager.CurrentGuardrailData))
                {
                    materialFrm.ShowDialog();
                }
                this.PopulateData();
            }
            catch (Exception gallop)
            {
                CommonUtils.DisplayException(gallop, this);
            }
        }

        void BlockForm_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateData();
                if (_ReadOnly)
                {
                    _SmartPropertyGrid.Enabled = false;
                }
                if (_ReadOnly)
                {
                    _LookupsButton.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }

        void _GuardrailDataManager_GuardrailSelectionChanged(OM.Guardrail previousGuardrail)
        {
            try
            {
                this.PopulateData();
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }

        void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                DialogResult result = MessageBox.Show("Delete Block?", "Delete",
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Any answer but Yes leaves the data untouched.
                if (result != DialogResult.Yes)
                {
                    return;
                }
                // Every row in a block's category, including this link, was created with the
                // block's ID as its property ID, so this recovers the block. If no block in
                // _Blocks has this ID, First throws, and the catch below displays the error.
                int materialID = e.PropertyEnum.Property.Id;
                _Blocks.First(grailMaterial => grailMaterial.ID == materialID).Delete();
                // Rebuilds the grid so the deleted block's category disappears and _Blocks is
                // reloaded.
                this.PopulateData();
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }
        void _SmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                // Each in-place button the grid shows, on any row given the "button" feel, is
                // relabelled "Edit".
                if (e.InPlaceCtrl is VisualHint.SmartPropertyGrid.PropInPlaceButton)
                {
                    (e.InPlaceCtrl as VisualHint.SmartPropertyGrid.PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }

        void _SmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                // The clicked row's property ID is the block ID, because every row in a category
                // shares it. The dialog therefore opens on that block, owned by this form.
                using (MaterialForm frm = new MaterialForm(MaterialFormLoad.BlockEdit, _GuardrailDataManager.CurrentGuardrailData, e.PropertyEnum.Property.Id))
                {
                    frm.ShowDialog(this);
                }
                this.PopulateData();
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }

        void _SmartPropertyGrid_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Recomputes the label column width each time the mouse enters the grid.
                _SmartPropertyGrid.AdjustLabelColumn();
            }
            catch (Exception exception)
            {
                CommonUtils.DisplayException(exception, this);
            }
        }
        /// <summary>
        /// Rebuilds the grid from the data layer, with three outcomes: no guardrail gives a
        /// placeholder category, an empty block set gives another, otherwise one category per
        /// block. Add is disabled first and re-enabled only for a selected guardrail when not
        /// read-only.
        /// </summary>
        private void PopulateData()
        {
            _AddBlockButton.Enabled = false;
            _SmartPropertyGrid.Clear();
            if (_GuardrailDataManager.CurrentGuardrailData == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Guardrail Selected");
                return;
            }

            if (!_ReadOnly)
            {
                _AddBlockButton.Enabled = true;
            }

            int _currGu = _GuardrailDataManager.CurrentGuardrailData.ID;

            _Blocks = Block.GetBlocks(_currGu);
            // An empty set shows the placeholder and returns before any rows or column sizing.
            if (_Blocks.Count() <= 0)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No blocks entered");
                return;
            }
            PropertyEnumerator rootItem;
            foreach (Block guardrailMaterial in _Blocks)
            {
                // The category ID is the block ID, and the category title is the block type's
                // description.
                rootItem = _SmartPropertyGrid.AppendRootCategory(guardrailMaterial.ID, guardrailMaterial.BlockType.Description);
                // The "button" feel gives a row an in-place button. Its text is set in
                // InPlaceCtrlVisible, and its clicks open the edit dialog.
                VisualHint.SmartPropertyGrid.PropertyFeel _prop = _SmartPropertyGrid.GetRegisteredFeel("button");

                rootItem.Property.Feel = _prop;

                // The row binds by name to the block's Quantity property. The label, bound object,
                // property name and help text are passed in that order.
                PropertyEnumerator itEnum = _SmartPropertyGrid.AppendProperty(rootItem, guardrailMaterial.ID,
                                                        "Quantity", guardrailMaterial,
                                                        "Quantity", MTRL_QTY_HELP);
                itEnum.Property.Feel = _prop;

                itEnum = _SmartPropertyGrid.AppendProperty(rootItem, guardrailMaterial.ID,
                                                        "Size", guardrailMaterial,
                                                        "Size", MTRL_SIZE_HELP);
                itEnum.Property.Feel = _prop;
                itEnum = _SmartPropertyGrid.AppendProperty(rootItem, guardrailMaterial.ID,
                                                        "Description", guardrailMaterial,
                                                        "Description", MTRL_DESC_HELP);
                itEnum.Property.Feel = _prop;

                // Clicks on this link go to _SmartPropertyGrid_HyperLinkPropertyClicked, which
                // asks before deleting.
                _SmartPropertyGrid.AppendHyperLinkProperty(rootItem, guardrailMaterial.ID, "Delete Block...", MTRL_DEL_HELP);
            }

            _SmartPropertyGrid.AdjustLabelColumn();

            // Caps the label column. For example, if AdjustLabelColumn yields 0.6 it becomes 0.4,
            // while 0.5 stays as it is.
            if (_SmartPropertyGrid.LabelColumnWidthRatio > 0.5)
            {
                _SmartPropertyGrid.LabelColumnWidthRatio = 0.4;
            }
        }

        /// <summary>
        /// Maps a lookup table name to a lookup definition and opens the shared lookup editor with
        /// the user's guardrail permission. After the editor returns it sets the static
        /// ItemsUpdated flag. Any other name returns without doing anything.
        /// </summary>
        internal void ShowLookUp(string tableName)
        {
            ModulePermissions modulePerm = Core.CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail];
            switch (tableName)
            {
                case "zlkGRAIL_Beam":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.BeamLookup, modulePerm);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;

                case "zlkGRAIL_Post":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.PostLookup, modulePerm);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;

                case "zlkGRAIL_Block":
                    EnhancedLookupTableEditForm.EditLookup(Lookups.Instance().ModuleType, Lookups.BlockLookup, modulePerm);
                    EnhancedLookupListBoxEditor.ItemsUpdated = true;
                    break;

                default:
                    return;
            }
        }

        #endregion

        #region Overrides and Events

        /// <summary>
        /// Disposes the designer components and detaches the selection handler from the data
        /// manager before the base cleanup.
        /// </summary>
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
                    _GuardrailDataManager.GuardrailSelectionChanged -= _GuardrailDataManager_GuardrailSelectionChanged;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Lays out a single-column table: an auto-sized first row holding the Add button and a
        /// filling second row holding the grid. The Lookups button is added directly to the form,
        /// anchored top right, not inside the table. Its context menu lists the three lookup
        /// tables.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlockForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._AddBlockButton = new System.Windows.Forms.Button();
            this._ToolTips = new System.Windows.Forms.ToolTip(this.components);
            this._LookupsButton = new System.Windows.Forms.Button();
            this._MtrlContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._BeamToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PostToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._BlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this._MtrlContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 1;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._AddBlockButton, 0, 0);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._TableLayoutPanel.Size = new System.Drawing.Size(317, 469);
            this._TableLayoutPanel.TabIndex = 9;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 38);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(311, 428);
            this._SmartPropertyGrid.TabIndex = 6;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.Cycle;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            this._SmartPropertyGrid.MouseEnter += new System.EventHandler(this._SmartPropertyGrid_MouseEnter);
            // 
            // _AddBlockButton
            // 
            this._AddBlockButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._AddBlockButton.AutoSize = true;
            this._AddBlockButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._AddBlockButton.Location = new System.Drawing.Point(3, 3);
            this._AddBlockButton.Name = "_AddBlockButton";
            this._AddBlockButton.Padding = new System.Windows.Forms.Padding(3);
            this._AddBlockButton.Size = new System.Drawing.Size(88, 29);
            this._AddBlockButton.TabIndex = 7;
            this._AddBlockButton.Text = "Add Block";
            this._AddBlockButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AddBlockButton.UseVisualStyleBackColor = true;
            this._AddBlockButton.Click += new System.EventHandler(this._AddBlockButton_Click);
            // 
            // _LookupsButton
            // 
            this._LookupsButton.AutoSize = true;
            this._LookupsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._LookupsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._LookupsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._LookupsButton.Location = new System.Drawing.Point(241, 2);
            this._LookupsButton.Name = "_LookupsButton";
            this._LookupsButton.Size = new System.Drawing.Size(70, 30);
            this._LookupsButton.TabIndex = 10;
            this._LookupsButton.Text = "Lookups";
            this._LookupsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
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
            this._MtrlContextMenuStrip.Click += new System.EventHandler(this._MtrlContextMenuStrip_Click);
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
            // BlockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 469);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._LookupsButton);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BlockForm";
            this.TabText = "Blocks";
            this.Text = "Block";
            this.Load += new System.EventHandler(this.BlockForm_Load);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this._MtrlContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Container owning the tooltip and context menu, so Dispose releases them.
        /// </summary>
        private IContainer components;

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _AddBlockButton;
        private System.Windows.Forms.ToolTip _ToolTips;
        private System.Windows.Forms.Button _LookupsButton;
        private ContextMenuStrip _MtrlContextMenuStrip;
        private ToolStripMenuItem _BeamToolStripMenuItem;
        private ToolStripMenuItem _PostToolStripMenuItem;
        private ToolStripMenuItem _BlockToolStripMenuItem;

    }
}
