namespace VELVATEC.Roadsoft.TrafficSignal
{
    partial class ActivityForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivityForm));
            this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._Cancel = new System.Windows.Forms.Button();
            this._Save = new System.Windows.Forms.Button();
            this._TableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            this._TableLayoutPanel.ColumnCount = 3;
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._TableLayoutPanel.Controls.Add(this._DeleteButton, 0, 1);
            this._TableLayoutPanel.Controls.Add(this._SmartPropertyGrid, 0, 0);
            this._TableLayoutPanel.Controls.Add(this._Cancel, 2, 1);
            this._TableLayoutPanel.Controls.Add(this._Save, 1, 1);
            this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._TableLayoutPanel.Name = "_TableLayoutPanel";
            this._TableLayoutPanel.RowCount = 2;
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._TableLayoutPanel.Size = new System.Drawing.Size(339, 379);
            this._TableLayoutPanel.TabIndex = 11;
            // 
            // _DeleteButton
            // 
            this._DeleteButton.AutoSize = true;
            this._DeleteButton.Location = new System.Drawing.Point(3, 349);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Padding = new System.Windows.Forms.Padding(1);
            this._DeleteButton.Size = new System.Drawing.Size(68, 27);
            this._DeleteButton.TabIndex = 7;
            this._DeleteButton.Text = "Delete";
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TableLayoutPanel.SetColumnSpan(this._SmartPropertyGrid, 3);
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Location = new System.Drawing.Point(3, 3);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(333, 340);
            this._SmartPropertyGrid.TabIndex = 4;
            this._SmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.TabKeyWithAutoFocus;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            this._SmartPropertyGrid.PropertyButtonClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(this._SmartPropertyGrid_PropertyButtonClicked);
            this._SmartPropertyGrid.HyperLinkPropertyClicked += new VisualHint.SmartPropertyGrid.PropertyGrid.HyperLinkPropertyClickedEventHandler(this._SmartPropertyGrid_HyperLinkPropertyClicked);
            // 
            // _Cancel
            // 
            this._Cancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Cancel.AutoSize = true;
            this._Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Cancel.Location = new System.Drawing.Point(261, 349);
            this._Cancel.Name = "_Cancel";
            this._Cancel.Padding = new System.Windows.Forms.Padding(1);
            this._Cancel.Size = new System.Drawing.Size(75, 27);
            this._Cancel.TabIndex = 9;
            this._Cancel.Text = "Cancel";
            this._Cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Cancel.UseVisualStyleBackColor = true;
            this._Cancel.Click += new System.EventHandler(this._Cancel_Click);
            // 
            // _Save
            // 
            this._Save.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._Save.AutoSize = true;
            this._Save.Location = new System.Drawing.Point(180, 349);
            this._Save.Name = "_Save";
            this._Save.Padding = new System.Windows.Forms.Padding(1);
            this._Save.Size = new System.Drawing.Size(75, 27);
            this._Save.TabIndex = 8;
            this._Save.Text = "Save";
            this._Save.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._Save.UseVisualStyleBackColor = true;
            this._Save.Click += new System.EventHandler(this._Save_Click);
            // 
            // ActivityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 379);
            this.Controls.Add(this._TableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Activity Form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ActivityForm_FormClosing);
            this.Shown += new System.EventHandler(this.Form_Shown);
            this._TableLayoutPanel.ResumeLayout(false);
            this._TableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
        private System.Windows.Forms.Button _Cancel;
        private System.Windows.Forms.Button _Save;
        private System.Windows.Forms.Button _DeleteButton;
    }
}
