namespace PreciseConverter
{
    partial class Form2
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_zonetable3 = new System.Windows.Forms.Label();
            this.label_zonetable2 = new System.Windows.Forms.Label();
            this.label_zonetable = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_zonetable3
            // 
            this.label_zonetable3.AutoSize = true;
            this.label_zonetable3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_zonetable3.Location = new System.Drawing.Point(593, 9);
            this.label_zonetable3.Name = "label_zonetable3";
            this.label_zonetable3.Size = new System.Drawing.Size(134, 20);
            this.label_zonetable3.TabIndex = 47;
            this.label_zonetable3.Text = "label_zonetable3";
            // 
            // label_zonetable2
            // 
            this.label_zonetable2.AutoSize = true;
            this.label_zonetable2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_zonetable2.Location = new System.Drawing.Point(308, 9);
            this.label_zonetable2.Name = "label_zonetable2";
            this.label_zonetable2.Size = new System.Drawing.Size(134, 20);
            this.label_zonetable2.TabIndex = 46;
            this.label_zonetable2.Text = "label_zonetable2";
            // 
            // label_zonetable
            // 
            this.label_zonetable.AutoSize = true;
            this.label_zonetable.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_zonetable.Location = new System.Drawing.Point(12, 9);
            this.label_zonetable.Name = "label_zonetable";
            this.label_zonetable.Size = new System.Drawing.Size(134, 20);
            this.label_zonetable.TabIndex = 45;
            this.label_zonetable.Text = "label_zonetable1";
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(905, 517);
            this.Controls.Add(this.label_zonetable3);
            this.Controls.Add(this.label_zonetable2);
            this.Controls.Add(this.label_zonetable);
            this.Name = "Form2";
            this.Text = "Zone Table";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_zonetable3;
        private System.Windows.Forms.Label label_zonetable2;
        private System.Windows.Forms.Label label_zonetable;
    }
}
