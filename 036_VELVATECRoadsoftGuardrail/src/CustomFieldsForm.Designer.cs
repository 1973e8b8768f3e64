namespace VELVATEC.Roadsoft.Guardrail
{
    partial class CustomFieldsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (DataManager != null)
                {
                    try
                    {
                        if (DataManager != null) DataManager = null; // actuall unhook event occurs in setter
                    }
                    catch (System.Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine($@"Swallowed exception ({e.GetType().Name}) unhooking {nameof(DataManager)}.SelectionChanged: {e}", GetType().Name);
                    }
                }
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._SmartPropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.Location = new System.Drawing.Point(0, 0);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.Size = new System.Drawing.Size(468, 609);
            this._DockPanel.TabIndex = 5;
            // 
            // _SmartPropertyGrid
            // 
            this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._SmartPropertyGrid.CommentsHeight = 70;
            this._SmartPropertyGrid.CommentsVisibility = true;
            this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.LabelColumnWidthRatio = ((double)(0.2));
            this._SmartPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this._SmartPropertyGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
            this._SmartPropertyGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.ArrowKeys;
            this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._SmartPropertyGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._SmartPropertyGrid.Size = new System.Drawing.Size(468, 609);
            this._SmartPropertyGrid.TabIndex = 6;
            this._SmartPropertyGrid.Text = "propertyGrid1";
            this._SmartPropertyGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabels | VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnValues;
            this._SmartPropertyGrid.PropertyChanged += new VisualHint.SmartPropertyGrid.PropertyGrid.PropertyChangedEventHandler(this._SmartPropertyGrid_PropertyChanged);
            // 
            // CustomFieldsForm
            // 
            this.AutoHidePortion = 0.4D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(468, 609);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._SmartPropertyGrid);
            this.Controls.Add(this._DockPanel);
            this.Icon = global::VELVATEC.Roadsoft.Guardrail.Properties.Resources.guardrail_icon;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "CustomFieldsForm";
            this.Text = "Custom Fields";
            this.Shown += new System.EventHandler(this.Form_Shown);
            ((System.ComponentModel.ISupportInitialize)(this._SmartPropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private VisualHint.SmartPropertyGrid.PropertyGrid _SmartPropertyGrid;
    }
}
