using System;
using System.Windows.Forms;

namespace C1.Win.Chart.Interaction
{
	partial class AxisScrollbar
	{
		private System.ComponentModel.IContainer components = null;

		private Button btnScrollLeft;
		private Button btnScrollRight;
		private C1RangeSlider rangeSlider;
		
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
			this.btnScrollLeft = new System.Windows.Forms.Button();
			this.btnScrollRight = new System.Windows.Forms.Button();
			this.rangeSlider = new C1.Win.Chart.Interaction.C1RangeSlider();
			this.SuspendLayout();
			// 
			// btnScrollLeft
			// 
			this.btnScrollLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnScrollLeft.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.btnScrollLeft.BackColor = System.Drawing.Color.Transparent;
			this.btnScrollLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnScrollLeft.Location = new System.Drawing.Point(0, 0);
			this.btnScrollLeft.Margin = new System.Windows.Forms.Padding(0);
			this.btnScrollLeft.Padding = new System.Windows.Forms.Padding(0);
			this.btnScrollLeft.Name = "btnScrollLeft";
			this.btnScrollLeft.Size = new System.Drawing.Size(20, 20);
			this.btnScrollLeft.TabIndex = 0;
			this.btnScrollLeft.Text = '3'.ToString();
			this.btnScrollLeft.Font = new System.Drawing.Font("Webdings", 12F);
			this.btnScrollLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnScrollLeft.UseVisualStyleBackColor = false;
            this.btnScrollLeft.UseCompatibleTextRendering = true;
			this.btnScrollLeft.Click += new System.EventHandler(this.btnScrollLeft_Click);
			// 
			// btnScrollRight
			// 
			this.btnScrollRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnScrollRight.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
			this.btnScrollRight.BackColor = System.Drawing.Color.Transparent;
			this.btnScrollRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnScrollRight.Location = new System.Drawing.Point(504, 0);
			this.btnScrollRight.Margin = new System.Windows.Forms.Padding(0);
			this.btnScrollRight.Padding = new System.Windows.Forms.Padding(0);
			this.btnScrollRight.Name = "btnScrollRight";
			this.btnScrollRight.Size = new System.Drawing.Size(20, 20);
			this.btnScrollRight.TabIndex = 1;
			this.btnScrollRight.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnScrollRight.Text = '4'.ToString();
			this.btnScrollRight.Font = new System.Drawing.Font("Webdings", 12F);
			this.btnScrollRight.UseVisualStyleBackColor = false;
            this.btnScrollRight.UseCompatibleTextRendering = true;
			this.btnScrollRight.Click += new System.EventHandler(this.btnScrollRight_Click);
			// 
			// rangeSlider
			// 
			this.rangeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rangeSlider.Location = new System.Drawing.Point(20, 0);
			this.rangeSlider.LowerValue = 0D;
			this.rangeSlider.Margin = new System.Windows.Forms.Padding(2);
			this.rangeSlider.Maximum = 100D;
			this.rangeSlider.Minimum = 0D;
			this.rangeSlider.Name = "rangeSlider";
			this.rangeSlider.Size = new System.Drawing.Size(484, 73);
			this.rangeSlider.Styles.BarStyle.SelectedAreaColor = System.Drawing.SystemColors.ControlDark;
			this.rangeSlider.Styles.ThumbStyle.BorderColor = System.Drawing.Color.Gray;
			this.rangeSlider.Styles.ThumbStyle.BackColor = System.Drawing.Color.LightGray;
			this.rangeSlider.Styles.ThumbStyle.HotBorderColor = System.Drawing.Color.Gray;
			this.rangeSlider.Styles.ThumbStyle.HotBackColor = System.Drawing.Color.LightGray;
			this.rangeSlider.Styles.ThumbStyle.PressedBorderColor = System.Drawing.Color.Gray;
			this.rangeSlider.Styles.ThumbStyle.PressedBackColor = System.Drawing.Color.LightGray;
			this.rangeSlider.TabIndex = 2;
			this.rangeSlider.Text = "c1RangeSlider1";
			this.rangeSlider.UpperValue = 100D;
			this.rangeSlider.IsRangeBarVisible = false;
			this.rangeSlider.Padding = new System.Windows.Forms.Padding(0);
			this.rangeSlider.ScrollBehavior = C1.Win.Chart.Interaction.RangeSliderScrollBehavior.Range;
			this.rangeSlider.LargeChange = this.UpperValue - this.LowerValue;
			this.rangeSlider.IsDirectionReversed = false;
			// 
			// AxisScrollbar
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.rangeSlider);
			this.Controls.Add(this.btnScrollRight);
			this.Controls.Add(this.btnScrollLeft);
			this.Name = "AxisScrollbar";
			this.Size = new System.Drawing.Size(524, 73);
			this.ResumeLayout(false);
		}
	}
}
