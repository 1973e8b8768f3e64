/*
 * Pop-up editor for a chart line's pattern, color and width, each held by its own picker control.
 * The value properties read and write those pickers directly. Each picker click invalidates
 * btnSample, whose Paint handler redraws a preview line from the current values, and clicking the
 * sample closes the form. The form is placed below the control that opened it, and
 * CloseOnDeactivate reports false while any picker's drop-down is open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart;

internal class LinePatternEditorForm : PopupDialogForm
{
	/// <summary>
	/// Pixels kept free below a control's client height when a line width is capped to it.
	/// </summary>
	private const int HeightMargin = 6;

	private LinePatternPicker	btnLinePattern;
	private ColorButton	btnLineColor;
	private LineWidthPicker	btnLineWidth;
	private System.Windows.Forms.Button btnSample;
	private System.ComponentModel.Container components;

	internal LinePatternEditorForm(Control editControl): base(editControl)
	{
		InitializeComponent();

		// -- Override height set in InitializeComponent() so that form is height of 
		// -- controls with no space for button panel
		this.Size = new Size(this.Size.Width, this.Size.Height - FontHeight);

		// Without an edit control the form keeps whatever location it was given, since
		// StartPosition is Manual.
		if (editControl != null) 
			ChartHelpers.PositionFormBelow(editControl, this);

		((CaptionedForm)this).ShowModal();
		Localizer.ApplyFormLocalization(this, this.components);
	}

	#region Component Designer generated code
	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if (disposing && (components != null))
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.btnLinePattern = new LinePatternPicker();
		this.btnLineColor = new ColorButton();
		this.btnLineWidth = new LineWidthPicker();
		this.btnSample = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// btnLinePattern
		// 
		this.btnLinePattern.Location = new System.Drawing.Point(8, 88);
		this.btnLinePattern.Name = "btnLinePattern";
		this.btnLinePattern.Size = new System.Drawing.Size(104, 23);
		this.btnLinePattern.TabIndex = 5;
		this.btnLinePattern.Text = "Pattern";
		this.btnLinePattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnLinePattern.Value = null;
		this.btnLinePattern.Click += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// btnLineColor
		// 
		this.btnLineColor.SelectedColor = System.Drawing.Color.Red;
		this.btnLineColor.Location = new System.Drawing.Point(8, 56);
		this.btnLineColor.Name = "btnLineColor";
		this.btnLineColor.Size = new System.Drawing.Size(104, 23);
		this.btnLineColor.TabIndex = 3;
		this.btnLineColor.Text = "Color";
		this.btnLineColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnLineColor.Click += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// btnLineWidth
		// 
		this.btnLineWidth.Location = new System.Drawing.Point(8, 120);
		this.btnLineWidth.Name = "btnLineWidth";
		this.btnLineWidth.Size = new System.Drawing.Size(104, 23);
		this.btnLineWidth.TabIndex = 4;
		this.btnLineWidth.Text = "Width";
		this.btnLineWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnLineWidth.Value = null;
		this.btnLineWidth.Click += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// btnSample
		// 
		this.btnSample.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.btnSample.Location = new System.Drawing.Point(8, 8);
		this.btnSample.Name = "button1";
		this.btnSample.Size = new System.Drawing.Size(104, 40);
		this.btnSample.TabIndex = 8;
		this.btnSample.Click += new System.EventHandler(this.btnSample_Click);
		this.btnSample.Paint += new System.Windows.Forms.PaintEventHandler(this.btnSample_Paint);
		// 
		// LineEditorForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(120, 150);
		this.ControlBox = false;
		this.Controls.Add(this.btnSample);
		this.Controls.Add(this.btnLinePattern);
		this.Controls.Add(this.btnLineColor);
		this.Controls.Add(this.btnLineWidth);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MinimumSize = new System.Drawing.Size(122, 152);
		this.Name = "LineEditorForm";
		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.ResumeLayout(false);

	}
	#endregion

	#region Member functions

	internal static int ClampToClientHeight ( Control c, int width)
	{
		// Example: a client height of 23 caps any width above 17 to 17, while smaller widths pass
		// through unchanged.
		if (width > c.ClientSize.Height - HeightMargin)
			width = c.ClientSize.Height - HeightMargin;

		return width;
	}


	protected override bool CloseOnDeactivate
	{
		get
		{
			return 
				!btnLineColor.DropDownOpen &&
				!((EditorBase)btnLinePattern).DropDownOpen &&
				!((EditorBase)btnLineWidth).DropDownOpen;
		}
	}

	private void BaseControl_ValueChanged(object sender, System.EventArgs e)
	{
		btnSample.Invalidate();
	}

	public DialogResult RunEditor()
	{
		return base.ShowModal();
	}

	private void btnSample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		// Pattern None, which is also what an unset pattern picker reads as, leaves the sample
		// blank.
		if (LinePattern != LinePatternEnum.None)
		{
			// The pen width is capped so the stroke stays within the sample button's height.
			int width = ClampToClientHeight(sender as Control, LineWidth);

			Pen pn = new Pen(LineColor, width);
			// This cast requires LinePatternEnum values to match DashStyle's numeric values.
			pn.DashStyle = (System.Drawing.Drawing2D.DashStyle)LinePattern;
			int y = this.btnSample.ClientRectangle.Y + this.btnSample.ClientRectangle.Height / 2;
			e.Graphics.DrawLine(pn, this.btnSample.ClientRectangle.Left + 5, y, this.btnSample.ClientRectangle.Right - 5, y);
			pn.Dispose();
		}
	}

	private void btnSample_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	#region Value properties
	public System.Drawing.Color LineColor
	{
		get
		{
			return btnLineColor.SelectedColor;
		}
		set
		{
			btnLineColor.SelectedColor = value;
		}
	}
	
	public int LineWidth
	{
		get
		{
			return (int)btnLineWidth.Value;
		}
		set
		{
			btnLineWidth.Value = value;
		}
	}

	public LinePatternEnum LinePattern
	{
		get
		{
			// A picker with no value reads as None rather than failing the cast.
			if (btnLinePattern.Value != null)
				return (LinePatternEnum)btnLinePattern.Value;
			else
				return LinePatternEnum.None;
		}
		set
		{
			btnLinePattern.Value = value;
		}
	}
	#endregion
	#endregion
}
