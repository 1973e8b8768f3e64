/*
 * Pop-up editor for a chart symbol's fill color, shape and size, plus an optional outline with its
 * own color and width. An empty OutlineColor stands for no outline. On Load the Outline check box
 * is set from it, and toggling the box sets the outline color to black or empty and enables or
 * disables the outline controls. Each value change invalidates btnSample, whose Paint handler
 * draws the current symbol through Marker, centered and at a capped size; clicking the sample
 * closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.C1Chart;

internal class SymbolEditorDialog : PopupDialogForm
{
	private System.Windows.Forms.CheckBox cbOutline;
	private ColorButton btnColor;
	private ColorButton btnOutlineColor;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button btnSample;
	private SymbolShapePicker btnShape;
	private System.Windows.Forms.NumericUpDown udSize;
	private System.Windows.Forms.Label lblOutlineWidth;
	private System.Windows.Forms.NumericUpDown udOutlineWidth;
	private System.ComponentModel.Container components;

	internal SymbolEditorDialog(Control editControl): base(editControl)
	{
		InitializeComponent();

		// -- Override height set in InitializeComponent() so that form is height of 
		// -- controls with no space for button panel
		this.Size = new Size(this.Size.Width, this.Size.Height - FontHeight);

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
		this.btnColor = new ColorButton();
		this.cbOutline = new System.Windows.Forms.CheckBox();
		this.btnOutlineColor = new ColorButton();
		this.btnSample = new System.Windows.Forms.Button();
		this.udSize = new System.Windows.Forms.NumericUpDown();
		this.label1 = new System.Windows.Forms.Label();
		this.btnShape = new SymbolShapePicker();
		this.lblOutlineWidth = new System.Windows.Forms.Label();
		this.udOutlineWidth = new System.Windows.Forms.NumericUpDown();
		((System.ComponentModel.ISupportInitialize)(this.udSize)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udOutlineWidth)).BeginInit();
		this.SuspendLayout();
		// 
		// btnColor
		// 
		this.btnColor.SelectedColor = System.Drawing.Color.Red;
		this.btnColor.Location = new System.Drawing.Point(8, 62);
		this.btnColor.Name = "btnColor";
		this.btnColor.Size = new System.Drawing.Size(96, 22);
		this.btnColor.TabIndex = 4;
		this.btnColor.Text = "Color";
		this.btnColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnColor.Click += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// cbOutline
		// 
		this.cbOutline.Location = new System.Drawing.Point(8, 144);
		this.cbOutline.Name = "cbOutline";
		this.cbOutline.Size = new System.Drawing.Size(80, 20);
		this.cbOutline.TabIndex = 5;
		this.cbOutline.Text = "Outline";
		this.cbOutline.CheckedChanged += new System.EventHandler(this.cbOutline_CheckedChanged);
		// 
		// btnOutlineColor
		// 
		this.btnOutlineColor.SelectedColor = System.Drawing.Color.Red;
		this.btnOutlineColor.Location = new System.Drawing.Point(8, 166);
		this.btnOutlineColor.Name = "btnOutlineColor";
		this.btnOutlineColor.Size = new System.Drawing.Size(96, 22);
		this.btnOutlineColor.TabIndex = 6;
		this.btnOutlineColor.Text = "Color";
		this.btnOutlineColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnOutlineColor.Click += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// btnSample
		// 
		this.btnSample.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.btnSample.Location = new System.Drawing.Point(8, 8);
		this.btnSample.Name = "btnSample";
		this.btnSample.Size = new System.Drawing.Size(96, 48);
		this.btnSample.TabIndex = 7;
		this.btnSample.Click += new System.EventHandler(this.btnSample_Click);
		this.btnSample.Paint += new System.Windows.Forms.PaintEventHandler(this.btnSample_Paint);
		// 
		// udSize
		// 
		this.udSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udSize.Location = new System.Drawing.Point(64, 114);
		this.udSize.Name = "udSize";
		this.udSize.Size = new System.Drawing.Size(40, 20);
		this.udSize.TabIndex = 8;
		this.udSize.ValueChanged += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(8, 114);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(48, 20);
		this.label1.TabIndex = 9;
		this.label1.Text = "Size:";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// btnShape
		// 
		this.btnShape.Location = new System.Drawing.Point(8, 88);
		this.btnShape.Name = "btnShape";
		this.btnShape.Size = new System.Drawing.Size(96, 22);
		this.btnShape.TabIndex = 10;
		this.btnShape.Text = "Shape";
		this.btnShape.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnShape.Value = null;
		this.btnShape.Click += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// lblOutlineWidth
		// 
		this.lblOutlineWidth.Location = new System.Drawing.Point(8, 192);
		this.lblOutlineWidth.Name = "lblOutlineWidth";
		this.lblOutlineWidth.Size = new System.Drawing.Size(48, 20);
		this.lblOutlineWidth.TabIndex = 12;
		this.lblOutlineWidth.Text = "Width:";
		this.lblOutlineWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// udOutlineWidth
		// 
		this.udOutlineWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udOutlineWidth.Location = new System.Drawing.Point(64, 192);
		this.udOutlineWidth.Name = "udOutlineWidth";
		this.udOutlineWidth.Size = new System.Drawing.Size(40, 20);
		this.udOutlineWidth.TabIndex = 11;
		this.udOutlineWidth.Click += new System.EventHandler(this.BaseControl_ValueChanged);
		// 
		// SymbolEditorForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(114, 216);
		this.ControlBox = false;
		this.Controls.Add(this.lblOutlineWidth);
		this.Controls.Add(this.udOutlineWidth);
		this.Controls.Add(this.btnShape);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.udSize);
		this.Controls.Add(this.btnSample);
		this.Controls.Add(this.btnOutlineColor);
		this.Controls.Add(this.cbOutline);
		this.Controls.Add(this.btnColor);
		this.MinimumSize = new System.Drawing.Size(122, 224);
		this.Name = "SymbolEditorForm";
		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Load += new System.EventHandler(this.SymbolEditorForm_Load);
		((System.ComponentModel.ISupportInitialize)(this.udSize)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udOutlineWidth)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion

	#region Member functions

	protected override bool CloseOnDeactivate
	{
		get
		{
			return 
				!btnColor.DropDownOpen &&
				!btnOutlineColor.DropDownOpen &&
				!((EditorBase)btnShape).DropDownOpen;
		}
	}

	public DialogResult RunDialog()
	{
		return base.ShowModal();
	}

	private void SymbolEditorForm_Load(object sender, System.EventArgs e)
	{
		// The handler is called directly because setting Checked to its current value raises no
		// CheckedChanged. With an empty outline the box stays unchecked, and without this call the
		// outline controls would remain enabled.
		cbOutline.Checked = !(OutlineColor.IsEmpty);
		cbOutline_CheckedChanged(this,new EventArgs());
	}

	private void btnSample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		if (SymbolShape != SymbolShapeEnum.None)
		{
			// The shape cast requires SymbolShapeEnum values to match the chart's SymbolShape
			// values.
			Marker sym = new Marker((SymbolShape)SymbolShape,LineColor,SymbolSize);
			if (!OutlineColor.IsEmpty)
			{
				sym.OutlineColor = OutlineColor;
				sym.OutlineWidth = OutlineWidth;
			}
			// The caps apply to the preview marker only and the edited values stay unchanged, so a
			// size of 50 previews at 30.
			if (sym.Size > 30) sym.Size = 30;
			if (sym.OutlineWidth > 5) sym.OutlineWidth = 5;
				
			sym.Draw(e.Graphics,new PointF(btnSample.ClientRectangle.Location.X+btnSample.ClientRectangle.Width/2, 
						btnSample.ClientRectangle.Location.Y+btnSample.ClientRectangle.Height/2));
			sym.ReleaseResources();
		}
	}

	private void BaseControl_ValueChanged(object sender, System.EventArgs e)
	{
		btnSample.Invalidate();
	}

	private void cbOutline_CheckedChanged(object sender, System.EventArgs e)
	{
		btnOutlineColor.Enabled = cbOutline.Checked;
		udOutlineWidth.Enabled = cbOutline.Checked;
		lblOutlineWidth.Enabled = cbOutline.Checked;

		// Checking the box picks black unless an outline color is already set. Unchecking stores
		// Color.Empty, which is how OutlineColor reports that there is no outline.
		if (cbOutline.Checked)
			btnOutlineColor.SelectedColor = OutlineColor.IsEmpty ? Color.Black : OutlineColor;
		else
			btnOutlineColor.SelectedColor = Color.Empty;

		btnSample.Invalidate();
	}

	private void btnSample_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	#region Value properties
	public Color LineColor
	{
		get
		{
			return btnColor.SelectedColor;
		}
		set
		{
			btnColor.SelectedColor = value;
		}
	}

	public Color OutlineColor
	{
		get
		{
			return btnOutlineColor.SelectedColor;
		}
		set
		{
			btnOutlineColor.SelectedColor = value;
		}
	}
	
	public int SymbolSize
	{
		get
		{
			return (int)udSize.Value;
		}
		set
		{
			// udSize keeps the NumericUpDown default range of 0 to 100, so assigning a value
			// outside it throws ArgumentOutOfRangeException.
			udSize.Value = value;
		}
	}
	
	public int OutlineWidth
	{
		get
		{
			return (int)udOutlineWidth.Value;
		}
		set
		{
			// The same default range of 0 to 100 applies here, with the same exception outside it.
			udOutlineWidth.Value = value;
		}
	}

	public SymbolShapeEnum SymbolShape
	{
		get
		{
			// A shape picker with no value reads as None rather than failing the cast.
			if ( btnShape.Value == null)
				return SymbolShapeEnum.None;
			else
				return (SymbolShapeEnum)btnShape.Value;
		}
		set
		{
			btnShape.Value = value;
		}
	}
	#endregion
	#endregion
}
