/*
 * Runs a small popup for a line's colour, width and dash pattern, each edited through its own
 * drop-down button. A click on any of those buttons invalidates the sample button, whose Paint
 * handler draws a preview line. Clicking the sample closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart.Designer
{
	internal class LineEditorForm : FormBase
	{
		/// <summary>
		/// Space kept below the preview pen's width inside the sample's client height.
		/// </summary>
		const int bottomMargin = 6;

		public System.Drawing.Color LineColor
		{
			get { return this.btnColor.Color; }
			set { this.btnColor.Color = value; }
		}

		public int LineWidth
		{
			get { return (int)this.btnWidth.Thickness; }
			set { this.btnWidth.Thickness = value; }
		}

		public LinePatternEnum LinePattern
		{
			get
			{
				// A null pattern, as InitializeComponent sets it, reads as None.
				if (this.btnPattern.LinePattern != null)
					return (LinePatternEnum)this.btnPattern.LinePattern;
				return LinePatternEnum.None;
			}
			set
			{
				this.btnPattern.LinePattern = value;
			}
		}

		private LinePatternButton btnPattern;
		private ColorButton btnColor;
		private LineThicknessButton btnWidth;
		private System.Windows.Forms.Button sample;
		private System.ComponentModel.Container components = null;

		internal LineEditorForm(Control ownerWindow)
			: base(ownerWindow)
		{
			InitializeComponent();
			this.Size = new Size(this.Size.Width, this.Size.Height - FontHeight);

			if (ownerWindow != null)
			{
				ChartLocalizer.SetShowLocation(ownerWindow, this);
			}

			GetCaption();

			Localizer.ApplyFormLocalization(this, this.components);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		} 

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.btnPattern = new LinePatternButton();
			this.btnColor = new ColorButton();
			this.btnWidth = new LineThicknessButton();
			this.sample = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pattern
			// 
			this.btnPattern.Location = new System.Drawing.Point(8, 88);
			this.btnPattern.Name = "btnLinePattern";
			this.btnPattern.Size = new System.Drawing.Size(104, 23);
			this.btnPattern.TabIndex = 5;
			this.btnPattern.Text = "Pattern";
			this.btnPattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPattern.LinePattern = null;
			this.btnPattern.Click += new System.EventHandler(this.btnChanged_Click);
			// 
			// color
			// 
			this.btnColor.Color = System.Drawing.Color.Red;
			this.btnColor.Location = new System.Drawing.Point(8, 56);
			this.btnColor.Name = "btnLineColor";
			this.btnColor.Size = new System.Drawing.Size(104, 23);
			this.btnColor.TabIndex = 3;
			this.btnColor.Text = "Color";
			this.btnColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnColor.Click += new System.EventHandler(this.btnChanged_Click);
			// 
			// width
			// 
			this.btnWidth.Location = new System.Drawing.Point(8, 120);
			this.btnWidth.Name = "btnLineWidth";
			this.btnWidth.Size = new System.Drawing.Size(104, 23);
			this.btnWidth.TabIndex = 4;
			this.btnWidth.Text = "Width";
			this.btnWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnWidth.Thickness = null;
			this.btnWidth.Click += new System.EventHandler(this.btnChanged_Click);
			// 
			// button1
			// 
			this.sample.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.sample.Location = new System.Drawing.Point(8, 8);
			this.sample.Name = "button1";
			this.sample.Size = new System.Drawing.Size(104, 40);
			this.sample.TabIndex = 8;
			this.sample.Click += new System.EventHandler(this._Click);
			this.sample.Paint += new System.Windows.Forms.PaintEventHandler(this.sample_Paint);

			// 
			// LineEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(120, 150);
			this.ControlBox = false;
			this.Controls.Add(this.sample);
			this.Controls.Add(this.btnPattern);
			this.Controls.Add(this.btnColor);
			this.Controls.Add(this.btnWidth);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MinimumSize = new System.Drawing.Size(122, 152);
			this.Name = "LineEditorForm";
			this.ShowInTaskbar = false;
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}
		#endregion Component Designer generated code

		/// <summary>
		/// Caps a pen width so it fits within the control's client height less bottomMargin. For a
		/// client height of 30, a requested width of 50 becomes 24, while a width of 10 stays 10.
		/// </summary>
		internal static int FitWidthToView(Control source, int width)
		{
			if (width > source.ClientSize.Height - bottomMargin)
				width = source.ClientSize.Height - bottomMargin;

			return width;
		}

		/// <summary>
		/// Keeps the form open while any of the three drop-down lists is open.
		/// </summary>
		protected override bool CanClose
		{
			get
			{
				return !this.btnColor.IsListOpen
					&& !this.btnPattern.IsListOpen
					&& !this.btnWidth.IsListOpen;
			}
		}

		private void btnChanged_Click(object sender, System.EventArgs e)
		{
			this.sample.Invalidate();
		}

		public DialogResult ShowForm()
		{
			return base.GetResult();
		}

		private void sample_Paint(object sender, PaintEventArgs e)
		{
			// Nothing is drawn for None. The pattern is cast to DashStyle by its numeric value,
			// and the line runs across the sample's vertical middle, inset 5 pixels at each end.
			if (this.LinePattern != LinePatternEnum.None)
			{
				int thickness = FitWidthToView(sender as Control, this.LineWidth);
				Pen pen = new Pen(this.LineColor, thickness);
				pen.DashStyle = (System.Drawing.Drawing2D.DashStyle)this.LinePattern;
				int y = this.sample.ClientRectangle.Y + this.sample.ClientRectangle.Height / 2;
				e.Graphics.DrawLine(pen,
					this.sample.ClientRectangle.Left + 5,
					y,
					this.sample.ClientRectangle.Right - 5,
					y);
				pen.Dispose();
			}
		}

		private void _Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
