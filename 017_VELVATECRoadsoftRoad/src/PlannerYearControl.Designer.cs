namespace VELVATEC.Roadsoft.Road
{
    partial class PlannerYearControl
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
            _YearLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();

            // _YearLabel
            this._YearLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._YearLabel.Font = new System.Drawing.Font("Arial", 21.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._YearLabel.ForeColor = System.Drawing.Color.AliceBlue;
            this._YearLabel.Location = new System.Drawing.Point(3, 0);
            this._YearLabel.Name = "_YearLabel";
            this._YearLabel.Size = new System.Drawing.Size(31, 149);
            this._YearLabel.TabIndex = 0;
            this._YearLabel.Text = "2017";
            this._YearLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            #region V96 Scaling updates
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            #endregion


            // PlannerYearControl
            this.BackColor = System.Drawing.Color.FromArgb(28, 58, 70);
            this.Controls.Add(this._YearLabel);
            this.Name = "PlannerYearControl";
            this.Size = new System.Drawing.Size(35, 149);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label _YearLabel;



    }
}
