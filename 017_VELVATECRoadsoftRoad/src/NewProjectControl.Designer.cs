namespace VELVATEC.Roadsoft.Road
{
    partial class NewProjectControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._NewPlanButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // _NewPlanButton
            // 
            this._NewPlanButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._NewPlanButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this._NewPlanButton.FlatAppearance.BorderSize = 0;
            this._NewPlanButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._NewPlanButton.Location = new System.Drawing.Point(0, 0);
            this._NewPlanButton.Name = "_NewPlanButton";
            this._NewPlanButton.Padding = new System.Windows.Forms.Padding(3);
            this._NewPlanButton.Size = new System.Drawing.Size(74, 74);
            this._NewPlanButton.TabIndex = 0;
            this.toolTip1.SetToolTip(this._NewPlanButton, "Create another project plan for the subtype-treatment pair..");
            this._NewPlanButton.UseVisualStyleBackColor = false;
            this._NewPlanButton.Click += new System.EventHandler(this._NewPlanButton_Click);
            // 
            // NewProjectControl
            // 
            // 	V96 Scaling updates
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._NewPlanButton);
            this.Name = "NewProjectControl";
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Size = new System.Drawing.Size(74, 74);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _NewPlanButton;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
