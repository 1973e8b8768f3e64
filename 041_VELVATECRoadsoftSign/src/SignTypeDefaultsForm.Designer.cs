using Microsoft.SqlServer.MessageBox;

namespace VELVATEC.Roadsoft.Sign
{
    partial class SignTypeDefaultsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            _SignTypeDefault.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler( _SignTypeDefault_PropertyChanged );
            _SignDefaultSmartPropertyGrid.InPlaceCtrlVisible -= new VisualHint.SmartPropertyGrid.PropertyGrid.InPlaceCtrlVisibleEventHandler( _SignDefaultSmartPropertyGrid_InPlaceCtrlVisible );
            _SignDefaultSmartPropertyGrid.PropertyButtonClicked -= new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyButtonClickedEventHandler(_SignDefaultSmartPropertyGrid_PropertyButtonClicked);
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._SignTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SignDefaultSmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._SaveButton = new System.Windows.Forms.Button();
            this._SignDefaultComboBox = new System.Windows.Forms.ComboBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._SignTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SignDefaultSmartPropertyGrid)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SignTableLayoutPanel
            // 
            this._SignTableLayoutPanel.ColumnCount = 1;
            this._SignTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.Controls.Add(this._SignDefaultSmartPropertyGrid, 0, 1);
            this._SignTableLayoutPanel.Controls.Add(this._FlowLayoutPanel, 0, 2);
            this._SignTableLayoutPanel.Controls.Add(this._SignDefaultComboBox, 0, 0);
            this._SignTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SignTableLayoutPanel.Name = "_SignTableLayoutPanel";
            this._SignTableLayoutPanel.RowCount = 3;
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._SignTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SignTableLayoutPanel.Size = new System.Drawing.Size(292, 509);
            this._SignTableLayoutPanel.TabIndex = 28;
            // 
            // _SignDefaultSmartPropertyGrid
            // 
            this._SignDefaultSmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SignDefaultSmartPropertyGrid.CommentsHeight = 70;
            this._SignDefaultSmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SignDefaultSmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SignDefaultSmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SignDefaultSmartPropertyGrid.LabelColumnWidthRatio = 0.3D;
            this._SignDefaultSmartPropertyGrid.Location = new System.Drawing.Point(3, 30);
            this._SignDefaultSmartPropertyGrid.Name = "_SignDefaultSmartPropertyGrid";
            this._SignDefaultSmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.FireAlways;
            this._SignDefaultSmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SignDefaultSmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SignDefaultSmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SignDefaultSmartPropertyGrid.Size = new System.Drawing.Size(286, 441);
            this._SignDefaultSmartPropertyGrid.TabIndex = 22;
            this._SignDefaultSmartPropertyGrid.TabKeyNavigationMode = VisualHint.SmartPropertyGrid.PropertyGrid.TabKeyNavigationModes.JumpToNext;
            this._SignDefaultSmartPropertyGrid.Text = "propertyGrid1";
            this._SignDefaultSmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.IfSpaceNotEnough;
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Controls.Add(this._DeleteButton);
            this._FlowLayoutPanel.Controls.Add(this._SaveButton);
            this._FlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(1, 475);
            this._FlowLayoutPanel.Margin = new System.Windows.Forms.Padding(1);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(290, 33);
            this._FlowLayoutPanel.TabIndex = 31;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _DeleteButton
            // 
            this._DeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._DeleteButton.AutoSize = true;
            this._DeleteButton.Location = new System.Drawing.Point(212, 3);
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.Padding = new System.Windows.Forms.Padding(2);
            this._DeleteButton.Size = new System.Drawing.Size(75, 27);
            this._DeleteButton.TabIndex = 31;
            this._DeleteButton.Text = "&Delete";
            this._DeleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._DeleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _SaveButton
            // 
            this._SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._SaveButton.AutoSize = true;
            this._SaveButton.Enabled = false;
            this._SaveButton.Location = new System.Drawing.Point(131, 3);
            this._SaveButton.Name = "_SaveButton";
            this._SaveButton.Padding = new System.Windows.Forms.Padding(2);
            this._SaveButton.Size = new System.Drawing.Size(75, 27);
            this._SaveButton.TabIndex = 30;
            this._SaveButton.Text = "&Save";
            this._SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._SaveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._SaveButton.UseVisualStyleBackColor = true;
            this._SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
            // 
            // _SignDefaultComboBox
            // 
            this._SignDefaultComboBox.FormattingEnabled = true;
            this._SignDefaultComboBox.Location = new System.Drawing.Point(3, 3);
            this._SignDefaultComboBox.Name = "_SignDefaultComboBox";
            this._SignDefaultComboBox.Size = new System.Drawing.Size(190, 21);
            this._SignDefaultComboBox.TabIndex = 32;
            this._SignDefaultComboBox.SelectedIndexChanged += new System.EventHandler(this._SignDefaultComboBox_SelectedIndexChanged);
            // 
            // SignTypeDefaultsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 509);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this._SignTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignTypeDefaultsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TabText = "Type Defaults";
            this.Text = "Type Defaults";
            this.Icon = Roadsoft.Shared.Properties.Resources.defaults_icon;
            this._SignTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SignDefaultSmartPropertyGrid)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel _SignTableLayoutPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SignDefaultSmartPropertyGrid;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _SaveButton;
        private System.Windows.Forms.ComboBox _SignDefaultComboBox;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.ToolTip _ToolTip;
    }
}
