/*
 * Dialog that lists built-in layers with a Reload checkbox for each, all checked at first, and
 * lets the user clear or set them in the grid or with Select All and Select None. The grid is
 * bound to a private two-column DataTable (Layer description, Load flag). After OK, the caller
 * reads BuiltInLayersToReload, which maps each checked description back to a RoadsoftLayerType.
 * Cancel closes through the button's designer-set DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Utils;
using  VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Properties;
using DALRINOR.WinForms.Controls;

#pragma warning disable 1591

namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>
    /// Provides a user interface allowing the user to specify which built-in layers should be reloaded from a prior
    /// framework version upon loading of a new framework version.
    /// </summary>
    /// <remarks>
    /// The context from which this form is called should make sure the built-in layer list provided does not contain 
    /// any layers that were user layers in the framework version prior to the currently loing/loaded one.
    /// </remarks>
    public class ReloadBuiltInLayersForm : RSLDCBaseForm
    {
        #region Fields
        /// <summary>
        /// Grid data source with one row per layer passed to the constructor, kept in the order
        /// given.
        /// </summary>
        private DataTable _BuiltInLayersToReload;
        #endregion

        #region Properties
        /// <summary>
        /// The list is rebuilt on every read by matching each checked row's description against
        /// RoadsoftLayerType.Modules. First throws if no module has that description, and if two
        /// share one, the first match is returned.
        /// </summary>
        public List<RoadsoftLayerType> BuiltInLayersToReload
        {
            get
            {
                List<RoadsoftLayerType> layersToLoad = new List<RoadsoftLayerType>();
                foreach (DataRow row in _BuiltInLayersToReload.Rows)
                {
                    // The cast relies on the Load column's default of true, so rows created in the
                    // constructor never hold DBNull.
                    if ((bool)row["Load"])
                    {
                        RoadsoftLayerType layer = RoadsoftLayerType.Modules.First(lay => lay.Description == row["Layer"].ToString());
                        layersToLoad.Add(layer);
                    }
                }
                return layersToLoad;
            }
        }
        #endregion

        #region Constructors
        public ReloadBuiltInLayersForm(List<RoadsoftLayerType> builtInLayersToReload)
        {
            InitializeComponent();
            // Initialize images that aren't set through the UI editor.
            _OKButton.Image = Resources.accept;
            _CancelButton.Image = Resources.cancel;
            
            // DataTable for the grid to bind to
            _BuiltInLayersToReload = new DataTable();
            _BuiltInLayersToReload.Columns.Add(new DataColumn("Layer", typeof(string)));
            DataColumn loadCol = new DataColumn("Load", typeof(bool));
            // NewRow applies this default, which is why every layer starts out checked without the
            // constructor setting Load.
            loadCol.DefaultValue = true;
            _BuiltInLayersToReload.Columns.Add(loadCol);
            foreach (RoadsoftLayerType layerType in builtInLayersToReload)
            {
                DataRow row = _BuiltInLayersToReload.NewRow();
                row["Layer"] = layerType.Description;
                _BuiltInLayersToReload.Rows.Add(row);
            }
            // Column generation is turned off so only the designer columns show, bound to "Load"
            // and "Layer" through their DataPropertyName.
            _Grid.AutoGenerateColumns = false;
            Utilities.SetDataGridViewDefaults(_Grid);
            _Grid.DataSource = _BuiltInLayersToReload;
        }
        #endregion

        #region Methods
        /// <summary>
        /// OK sets DialogResult itself, because only the Cancel button has a DialogResult set in
        /// the designer.
        /// </summary>
        private void _OKButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        private void _SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows are changed in the DataTable, and the bound grid picks the new values up
                // through data binding.
                foreach (DataRow row in _BuiltInLayersToReload.Rows)
                {
                    row["Load"] = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void _SelectNoneMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow row in _BuiltInLayersToReload.Rows)
                {
                    row["Load"] = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region Windows Form Designer generated code
        private IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private Label _Label;
        private Panel _Divider;
        private Button _OKButton;
        private Button _CancelButton;
        private DataGridView _Grid;
        private ContextMenuStrip _ContextMenu;
        private ToolStripMenuItem _SelectAllMenuItem;
        private ToolStripMenuItem _SelectNoneMenuItem;
        private DataGridViewCheckBoxColumn _colLoad;
        private DataGridViewTextBoxColumn _colLayer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout has four table rows (label, grid, divider, buttons). The grid uses the context
        /// menu, and AcceptButton and CancelButton map Enter and Esc to the two buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._TableLayoutPanel = new TableLayoutPanel();
            this._Divider = new Panel();
            this._OKButton = new Button();
            this._CancelButton = new Button();
            this._Label = new Label();
            this._Grid = new DataGridView();
            this._colLoad = new DataGridViewCheckBoxColumn();
            this._colLayer = new DataGridViewTextBoxColumn();
            this._ContextMenu = new ContextMenuStrip(this.components);
            this._SelectAllMenuItem = new ToolStripMenuItem();
            this._SelectNoneMenuItem = new ToolStripMenuItem();
            this._TableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this._Grid)).BeginInit();
            this._ContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 2;
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this._TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._Divider, 0, 2);
            this._TableLayoutPanel.Controls.Add(this._OKButton, 0, 3);
            this._TableLayoutPanel.Controls.Add(this._CancelButton, 1, 3);
            this._TableLayoutPanel.Controls.Add(this._Label, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Grid, 0, 1);
            this._TableLayoutPanel.Dock = DockStyle.Fill;
            this._TableLayoutPanel.Location = new Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 4;
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.RowStyles.Add(new RowStyle());
            this._TableLayoutPanel.Size = new Size(486, 331);
            this._TableLayoutPanel.TabIndex = 0;
            // 
            // _Divider
            // 
            this._Divider.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._Divider.BorderStyle = BorderStyle.Fixed3D;
            this._TableLayoutPanel.SetColumnSpan(this._Divider, 2);
            this._Divider.Location = new Point(3, 293);
            this._Divider.Name = "_Divider";
            this._Divider.Size = new Size(480, 4);
            this._Divider.TabIndex = 2;
            // 
            // _OKButton
            // 
            this._OKButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this._OKButton.Location = new Point(341, 303);
            this._OKButton.MinimumSize = new Size(68, 25);
            this._OKButton.Name = "_OKButton";
            this._OKButton.Padding = new Padding(1);
            this._OKButton.Size = new Size(68, 25);
            this._OKButton.TabIndex = 3;
            this._OKButton.Text = "OK";
            this._OKButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Location = new Point(415, 303);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Padding = new Padding(1);
            this._CancelButton.Size = new Size(68, 25);
            this._CancelButton.TabIndex = 4;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _Label
            // 
            this._Label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this._Label.AutoSize = true;
            this._TableLayoutPanel.SetColumnSpan(this._Label, 2);
            this._Label.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._Label.Location = new Point(3, 0);
            this._Label.Name = "_Label";
            this._Label.Size = new Size(480, 32);
            this._Label.TabIndex = 0;
            this._Label.Text = "The following layers will be reloaded for the new framework version. Uncheck any layer you do not wish to load.";
            // 
            // _Grid
            // 
            this._Grid.AllowUserToAddRows = false;
            this._Grid.AllowUserToDeleteRows = false;
            this._Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this._Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._Grid.Columns.AddRange(new DataGridViewColumn[] {
            this._colLoad,
            this._colLayer});
            this._TableLayoutPanel.SetColumnSpan(this._Grid, 2);
            this._Grid.ContextMenuStrip = this._ContextMenu;
            this._Grid.Dock = DockStyle.Fill;
            this._Grid.Location = new Point(3, 35);
            this._Grid.MultiSelect = false;
            this._Grid.Name = "_Grid";
            this._Grid.RowHeadersVisible = false;
            this._Grid.Size = new Size(480, 252);
            this._Grid.TabIndex = 5;
            // 
            // _colLoad
            // 
            this._colLoad.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this._colLoad.DataPropertyName = "Load";
            this._colLoad.HeaderText = "Reload";
            this._colLoad.MinimumWidth = 60;
            this._colLoad.Name = "_colLoad";
            this._colLoad.Width = 60;
            // 
            // _colLayer
            // 
            this._colLayer.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this._colLayer.DataPropertyName = "Layer";
            this._colLayer.HeaderText = "Layer";
            this._colLayer.Name = "_colLayer";
            this._colLayer.ReadOnly = true;
            // 
            // _ContextMenu
            // 
            this._ContextMenu.Items.AddRange(new ToolStripItem[] {
            this._SelectAllMenuItem,
            this._SelectNoneMenuItem});
            this._ContextMenu.Name = "_ContextMenu";
            this._ContextMenu.Size = new Size(138, 48);
            // 
            // _SelectAllMenuItem
            // 
            this._SelectAllMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.check;
            this._SelectAllMenuItem.Name = "_SelectAllMenuItem";
            this._SelectAllMenuItem.Size = new Size(137, 22);
            this._SelectAllMenuItem.Text = "Select All";
            this._SelectAllMenuItem.Click += new EventHandler(this._SelectAllMenuItem_Click);
            // 
            // _SelectNoneMenuItem
            // 
            this._SelectNoneMenuItem.Image = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.uncheck;
            this._SelectNoneMenuItem.Name = "_SelectNoneMenuItem";
            this._SelectNoneMenuItem.Size = new Size(137, 22);
            this._SelectNoneMenuItem.Text = "Select None";
            this._SelectNoneMenuItem.Click += new EventHandler(this._SelectNoneMenuItem_Click);
            // 
            // ReloadBuiltInLayersForm
            // 
            this.AcceptButton = this._OKButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.ClientSize = new Size(486, 331);
            this.Controls.Add(this._TableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = global::VELVATEC.Roadsoft.TalvaDor.Properties.Resources.arrow_refresh_small_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReloadBuiltInLayersForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reload Built-in Layers";
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((ISupportInitialize)(this._Grid)).EndInit();
            this._ContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
