using C1.Win.C1FlexGrid;
using C1.Win.C1Chart;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Road
{
    public partial class SurfaceTypeDefinitionEditForm
    {
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region <Designer Generated Code>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SurfaceTypeDefinitionEditForm));
            this.EditTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this.EditFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._Cancel = new System.Windows.Forms.Button();
            this._Save = new System.Windows.Forms.Button();
            this.EditTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this._PropertyGrid)).BeginInit();
            this.EditFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // EditTableLayoutPanel
            // 
            this.EditTableLayoutPanel.ColumnCount = 1;
            this.EditTableLayoutPanel.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.EditTableLayoutPanel.Controls.Add(this._PropertyGrid, 0, 0);
            this.EditTableLayoutPanel.Controls.Add(this.EditFlowLayoutPanel, 0, 1);
            this.EditTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.EditTableLayoutPanel.Name = "EditTableLayoutPanel";
            this.EditTableLayoutPanel.RowCount = 2;
            this.EditTableLayoutPanel.RowStyles.Add(
                new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.EditTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EditTableLayoutPanel.Size = new System.Drawing.Size(360, 483);
            this.EditTableLayoutPanel.TabIndex = 1;
            // 
            // _PropertyGrid
            // 
            this._PropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid.CommentsHeight = 70;
            this._PropertyGrid.CommentsVisibility = true;
            this._PropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._PropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._PropertyGrid.Name = "_PropertyGrid";
            this._PropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._PropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._PropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._PropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._PropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._PropertyGrid.Size = new System.Drawing.Size(354, 434);
            this._PropertyGrid.TabIndex = 0;
            this._PropertyGrid.TabKeyNavigationMode =
                VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyLeavesAtExtremes;
            this._PropertyGrid.Text = "PropertyGrid";
            this._PropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._PropertyGrid.PropertySelected += new VisualHint.SmartPropertyGrid.
                PropertyGrid.PropertySelectedEventHandler(this._PropertyGrid_PropertySelected);
            this._PropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.
                PropertyGrid.PropertyChangedEventHandler(this._PropertyGrid_PropertyChanged);
            this._PropertyGrid.InPlaceCtrlVisible += new VisualHint.SmartPropertyGrid.
                PropertyGrid.InPlaceCtrlVisibleEventHandler(this._PropertyGrid_InPlaceCtrlVisible);
            this._PropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.
                HyperLinkPropertyClickedEventHandler(this._PropertyGrid_HyperLinkPropertyClicked);
            // 
            // EditFlowLayoutPanel
            // 
            this.EditFlowLayoutPanel.Controls.Add(this._Cancel);
            this.EditFlowLayoutPanel.Controls.Add(this._Save);
            this.EditFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.EditFlowLayoutPanel.Location = new System.Drawing.Point(3, 443);
            this.EditFlowLayoutPanel.Name = "EditFlowLayoutPanel";
            this.EditFlowLayoutPanel.Size = new System.Drawing.Size(354, 37);
            this.EditFlowLayoutPanel.TabIndex = 0;
            // 
            // _Cancel
            // 
            this._Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Cancel.Location = new System.Drawing.Point(271, 3);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Size = new System.Drawing.Size(80, 26);
            this._Cancel.TabIndex = 2;
            this._Cancel.Text = "Cancel";
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Save
            // 
            this._Save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._Save.Location = new System.Drawing.Point(185, 3);
            this._Save.Name = "_Save";
            this._Save.Size = new System.Drawing.Size(80, 26);
            this._Save.TabIndex = 1;
            this._Save.Text = "Save";
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);
            // 
            // SurfaceTypeDefinitionEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 483);
            this.Controls.Add(this.EditTableLayoutPanel);
            this.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SurfaceTypeDefinitionEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SurfaceTypeDefinitionEditForm";
            this.Load += new System.EventHandler(this.SurfaceTypeDefinitionEditForm_Load);
            this.EditTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this._PropertyGrid)).EndInit();
            this.EditFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel EditTableLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel EditFlowLayoutPanel;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Save;
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;
        #endregion </Designer Generated Code>
    }
}
