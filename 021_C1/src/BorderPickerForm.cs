/*
 * Popup dialog where the user picks a border's line style, color, thickness and corner radii, with
 * a preview button that also closes the dialog when clicked. The public properties read and write
 * the controls directly, clamping numbers into each up-down's range, and the corner getters report
 * the left-top radius for every corner while same rounding is checked. SetEnabled works out which
 * controls are usable from the style and the radii on load and after a style change. The checkbox
 * and value handlers keep the four radii in step and repaint the preview.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using C1.Win.C1Chart;
using C1.Win.C1ChartBase;

internal class BorderPickerForm : PopupDialogForm
{
	private ColorButton colorButton;
	private ListDropDown borderStyleList;
	private System.Windows.Forms.NumericUpDown udR2;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.NumericUpDown udThickness;
	private System.Windows.Forms.NumericUpDown udR0;
	private System.Windows.Forms.NumericUpDown udR1;
	private System.Windows.Forms.NumericUpDown udR3;
	private System.Windows.Forms.Button btnSample;
	private System.Windows.Forms.CheckBox cbSameRounding;
	private System.Windows.Forms.CheckBox cbRounding;
	private System.ComponentModel.Container components;
	/// <summary>
	/// Reentrancy guard for OnChange: copying radii into udR1 to udR3 raises ValueChanged, which
	/// calls OnChange again.
	/// </summary>
	private bool formShowed;

	public BorderStyleEnum LineStyle 
	{
		get {return (BorderStyleEnum) borderStyleList.Value;}
		set {borderStyleList.Value = value;}
	}

	public Color BorderColor
	{
		get {return colorButton.SelectedColor;}
		set {colorButton.SelectedColor = value;}
	}
	
	public int Thickness
	{
		get {return (int)udThickness.Value;}
		set{udThickness.Value = CheckMinMax(udThickness, value);}
	}

	public int LeftTop
	{
		get {return (int)udR0.Value;}
		set{udR0.Value = CheckMinMax(udR0, value);}
	}	

	public int RightTop
	{
		get 
        {
            // With same rounding checked, the left-top radius stands for every corner.
            if (cbSameRounding.Checked)
                return (int)udR0.Value;
            else
                return (int)udR1.Value;
        }
		set{udR1.Value = CheckMinMax(udR1, value);}
	}

	public int RightBottom
	{
		get
		{
            if (cbSameRounding.Checked)
                return (int)udR0.Value;
            else
                return (int)udR2.Value;
        }
		set{udR2.Value = CheckMinMax(udR2, value);}
	}

	public int LeftBottom
	{
		get 
        {
            if (cbSameRounding.Checked)
                return (int)udR0.Value;
            else
                return (int)udR3.Value;
        }
		set{udR3.Value = CheckMinMax(udR3, value);}
	}

    public DialogResult ShowPicker()
    {
        return base.ShowModal();
    }

	internal BorderPickerForm(Control parent) : base(parent)
	{
		InitializeComponent();
		//For .NET1 they use the normal form top and left, but it is not same between V1 and V2, need to adjust the size and location. 
		Version v = Environment.Version;
		if (v.Major == 1 && v.Minor == 0)
		{
			Size = new Size(Size.Width, Size.Height - this.FontHeight);
		}
		if (parent != null) ChartMath.PositionFormBelowControl(parent, this);
		// Fills the style list with every enum value except the enum's default.
		foreach (BorderStyleEnum bs in Enum.GetValues(typeof(BorderStyleEnum)))
		{
			if (bs != default(BorderStyleEnum)) 
				borderStyleList.ItemCollection.Add(bs);
		}			
		((CaptionedForm)this).ShowModal();
		Localizer.ApplyFormLocalization(this, components);
	}

	//Clean the resource
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.udR2 = new System.Windows.Forms.NumericUpDown();
		this.colorButton = new ColorButton();
		this.borderStyleList = new ListDropDown();
		this.udThickness = new System.Windows.Forms.NumericUpDown();
		this.label1 = new System.Windows.Forms.Label();
		this.udR0 = new System.Windows.Forms.NumericUpDown();
		this.udR1 = new System.Windows.Forms.NumericUpDown();
		this.udR3 = new System.Windows.Forms.NumericUpDown();
		this.btnSample = new System.Windows.Forms.Button();
		this.cbSameRounding = new System.Windows.Forms.CheckBox();
		this.cbRounding = new System.Windows.Forms.CheckBox();
		((System.ComponentModel.ISupportInitialize)(this.udR2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udThickness)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udR0)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udR1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udR3)).BeginInit();
		this.SuspendLayout();
		// 
		// udR0
		// 
		this.udR0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR0.Location = new System.Drawing.Point(96, 176);
		this.udR0.Maximum = new decimal(new int[] {
														20,
														0,
														0,
														0});
		this.udR0.Name = "udR0";
		this.udR0.Size = new System.Drawing.Size(40, 20);
		this.udR0.TabIndex = 8;
		this.udR0.ValueChanged += new System.EventHandler(this.OnChange);
		// 
		// udR2
		// 
		this.udR2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR2.Location = new System.Drawing.Point(144, 208);
		this.udR2.Maximum = new decimal(new int[] {
													  20,
													  0,
													  0,
													  0});
		this.udR2.Name = "udR2";
		this.udR2.Size = new System.Drawing.Size(40, 20);
		this.udR2.TabIndex = 1;
		this.udR2.ValueChanged += new System.EventHandler(this.OnChange);
		// 
		// colorButton
		// 
		this.colorButton.Location = new System.Drawing.Point(96, 112);
		this.colorButton.Name = "btnColor";
		this.colorButton.Size = new System.Drawing.Size(88, 23);
		this.colorButton.TabIndex = 4;
		this.colorButton.Text = "Color";
		this.colorButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.colorButton.Click += new System.EventHandler(this.OnChange);
		// 
		// borderStyleList
		// 
		this.borderStyleList.Location = new System.Drawing.Point(8, 112);
		this.borderStyleList.Name = "btnType";
		this.borderStyleList.Size = new System.Drawing.Size(80, 23);
		this.borderStyleList.TabIndex = 5;
		this.borderStyleList.Text = "Type";
		this.borderStyleList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.borderStyleList.Value = null;
		this.borderStyleList.Click += new System.EventHandler(this.OnBorderStyleListClick);
		// 
		// udThickness
		// 
		this.udThickness.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udThickness.Location = new System.Drawing.Point(96, 144);
		this.udThickness.Maximum = new decimal(new int[] {
															 100,
															 0,
															 0,
															 0});
		this.udThickness.Minimum = new decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
		this.udThickness.Name = "udThickness";
		this.udThickness.Size = new System.Drawing.Size(40, 20);
		this.udThickness.TabIndex = 6;
		this.udThickness.Value = new decimal(new int[] {
														   1,
														   0,
														   0,
														   0});
		this.udThickness.ValueChanged += new System.EventHandler(this.OnChange);
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(8, 144);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(56, 20);
		this.label1.TabIndex = 7;
		this.label1.Text = "Thickness";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// udR1
		// 
		this.udR1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR1.Location = new System.Drawing.Point(144, 176);
		this.udR1.Maximum = new decimal(new int[] {
													  20,
													  0,
													  0,
													  0});
		this.udR1.Name = "udR1";
		this.udR1.Size = new System.Drawing.Size(40, 20);
		this.udR1.TabIndex = 9;
		this.udR1.ValueChanged += new System.EventHandler(this.OnChange);
		// 
		// udR3
		// 
		this.udR3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR3.Location = new System.Drawing.Point(96, 208);
		this.udR3.Maximum = new decimal(new int[] {
													  20,
													  0,
													  0,
													  0});
		this.udR3.Name = "udR3";
		this.udR3.Size = new System.Drawing.Size(40, 20);
		this.udR3.TabIndex = 10;
		this.udR3.ValueChanged += new System.EventHandler(this.OnChange);
		// 
		// btnSample
		// 
		this.btnSample.Location = new System.Drawing.Point(8, 8);
		this.btnSample.Name = "btnSample";
		this.btnSample.Size = new System.Drawing.Size(176, 96);
		this.btnSample.TabIndex = 11;
		this.btnSample.Text = "Sample border";
		this.btnSample.Click += new System.EventHandler(this.btnSample_Click);
		this.btnSample.Paint += new System.Windows.Forms.PaintEventHandler(this.btnSample_Paint);
		// 
		// cbSameRounding
		// 
		this.cbSameRounding.Location = new System.Drawing.Point(8, 232);
		this.cbSameRounding.Name = "cbSameRounding";
		this.cbSameRounding.Size = new System.Drawing.Size(180, 20);
		this.cbSameRounding.TabIndex = 12;
		this.cbSameRounding.Text = "Same rounding for all corners";
		this.cbSameRounding.CheckedChanged += new System.EventHandler(this.OnCheckBoxChanged);
		// 
		// cbRounding
		// 
		this.cbRounding.Location = new System.Drawing.Point(8, 176);
		this.cbRounding.Name = "cbRounding";
		this.cbRounding.Size = new System.Drawing.Size(80, 20);
		this.cbRounding.TabIndex = 13;
		this.cbRounding.Text = "Rounding";
		this.cbRounding.CheckedChanged += new System.EventHandler(this.OnUseRoundingChanged);
		// 
		// BorderPickerForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(190, 262);
		this.ControlBox = false;
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.cbRounding,
																	  this.cbSameRounding,
																	  this.btnSample,
																	  this.udR3,
																	  this.udR1,
																	  this.udR0,
																	  this.label1,
																	  this.udThickness,
																	  this.borderStyleList,
																	  this.colorButton,
																	  this.udR2});
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "BorderPickerForm";
		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Load += new System.EventHandler(this.OnLoad);
		((System.ComponentModel.ISupportInitialize)(this.udR2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udThickness)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udR0)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udR1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udR3)).EndInit();
		this.ResumeLayout(false);

	}

	#region V3 borders
	internal void SetMaximums(int maxThickness, int maxRounding)
	{
		// Non-positive limits, such as the editor's initial -1, leave the designer limits in
		// place: 100 for thickness, 20 for radii.
		if (maxThickness > 0) udThickness.Maximum = maxThickness;
		if (maxRounding > 0)
		{
			udR0.Maximum = maxRounding;
			udR1.Maximum = maxRounding;
			udR2.Maximum = maxRounding;
			udR3.Maximum = maxRounding;
		}
	}

	/// <summary>
	/// Setting NumericUpDown.Value outside its range throws, so the number is pulled into range
	/// first; for thickness (Minimum 1, Maximum 100) 0 becomes 1 and 250 becomes 100.
	/// </summary>
	private int CheckMinMax(NumericUpDown nud, int val)
	{
		// out of min/max limits, use just min or max
		if ((decimal)val < nud.Minimum)
			val = (int)nud.Minimum;
		else if ((decimal)val > nud.Maximum)
			val = (int)nud.Maximum;
		return val;			
	}
	#endregion
	
	//Behaviors
	//Get the styles from the selected item
	private void OnLoad(object sender, System.EventArgs e)
	{
		// LineStyle must be set before the form loads, since the list value is used here and cast
		// in SetEnabled.
		borderStyleList.Text=borderStyleList.Value.ToString();
		PaintMe();
		SetEnabled();
	}

    protected override bool CloseOnDeactivate
    {
		get 
		{ 
            // while the color button or the border style list has its popup open, don't close
            return !colorButton.DropDownOpen && !((EditorBase)borderStyleList).DropDownOpen;
		} 
	}

	private void SetEnabled()
	{
		BorderStyleEnum bs = (BorderStyleEnum)borderStyleList.Value;
		if (bs == BorderStyleEnum.Inset || bs == BorderStyleEnum.Raised || bs == BorderStyleEnum.None || bs == BorderStyleEnum.Empty)
			colorButton.Enabled = false;
		else
			colorButton.Enabled = true;
		udThickness.Enabled = bs != BorderStyleEnum.None;
		label1.Enabled = udThickness.Enabled;

		// The rounding state is read from the values: all four equal and zero means no rounding;
		// all equal and non-zero means same rounding with only udR0 editable; anything else means
		// per-corner rounding with all four editable. For example, 5,5,5,5 checks both boxes,
		// while 5,0,5,0 clears same rounding.
		if (bs != BorderStyleEnum.None)
		{
			cbRounding.Enabled = true;
			cbSameRounding.Enabled = true;
			if (udR0.Value == udR1.Value && udR1.Value == udR2.Value && udR2.Value == udR3.Value)
			{
				if (udR0.Value==0)
				{
					// Changing Checked here can raise OnUseRoundingChanged or OnCheckBoxChanged,
					// which also set Enabled and values; the assignments after them decide the
					// final state.
					cbRounding.Checked = false;
					cbSameRounding.Checked = true;
					cbSameRounding.Enabled = false;
					udR0.Enabled = false;
					udR1.Enabled = false;
					udR2.Enabled = false;
					udR3.Enabled = false;
				}
				else
				{
					cbRounding.Checked = true;
					cbSameRounding.Checked = true;
					udR0.Enabled = true;
					udR1.Enabled = false;
					udR2.Enabled = false;
					udR3.Enabled = false;
				}
			}
			else //SET RADIUS
			{
				cbSameRounding.Checked = false;
				cbRounding.Checked = true;
				udR0.Enabled = true;
				udR1.Enabled = true;
				udR2.Enabled = true;
				udR3.Enabled = true;
			}
		}
		else
		{
			cbRounding.Enabled = false;
			cbSameRounding.Enabled = false;
			udR0.Enabled = false;
			udR1.Enabled = false;
			udR2.Enabled = false;
			udR3.Enabled = false;
		}
	}

	private void OnBorderStyleListClick(object sender, System.EventArgs e)
	{
		borderStyleList.Text=borderStyleList.Value.ToString();
		SetEnabled();
		PaintMe();
		btnSample.Invalidate();			
	}

	private void OnChange(object sender, System.EventArgs e)
	{			
	    if(formShowed) return;

	    formShowed = true;
	    
	    btnSample.Invalidate();    

		if(cbSameRounding.Checked)
		{
			// Each chained assignment raises ValueChanged, which returns at once because the guard
			// is set.
			udR3.Value = udR2.Value = udR1.Value = udR0.Value;
		}

		formShowed = false;
	}

	//Paint the style
	private void btnSample_Paint(object sender, PaintEventArgs e)
	{
		// Skips painting while the style list holds no BorderStyleEnum, such as the designer's
		// initial null.
		if(this.borderStyleList.Value is BorderStyleEnum)
		{
			Border2 axisBorder;
			if(cbRounding.Checked)
			{
				int r0,r1,r2,r3;
				if(cbSameRounding.Checked)
				{
					r0=r1=r2=r3=(int)udR0.Value;
				}
				else
				{
					r0=(int)udR0.Value;
					r1=(int)udR1.Value;
					r2=(int)udR2.Value;
					r3=(int)udR3.Value;
				}
				axisBorder = BorderFactory.CreateWithMargins
					((C1.Util.Styles.Borders.BorderStyleEnum)borderStyleList.Value,this.colorButton.SelectedColor,(int)udThickness.Value,r0,r1,r2,r3);
			}
			else
				axisBorder = BorderFactory.Create((C1.Util.Styles.Borders.BorderStyleEnum)borderStyleList.Value,this.colorButton.SelectedColor,(int)udThickness.Value);
			Rectangle r=btnSample.ClientRectangle;
			// Shrinks the drawing area by 8 pixels on each side; a 176x96 client area becomes
			// 160x80 at offset 8,8.
			r.Inflate(-8,-8);
			axisBorder.Draw(e.Graphics,r);
			// A new border object is created on every paint and disposed right after drawing.
			axisBorder.Dispose();
		}

	}

	//Close the form
	private void btnSample_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	//If we disable the rounding, set the radius to 0
	private void OnUseRoundingChanged(object sender, System.EventArgs e)
	{
		if(! cbRounding.Checked)
		{
			// Zeroing the radii raises OnChange for each one, which copies udR0 when same rounding
			// is checked, so all four end at zero either way.
			udR0.Value = udR1.Value = udR2.Value = udR3.Value = 0;
		}
		cbSameRounding.Enabled = cbRounding.Checked;
		udR0.Enabled = cbRounding.Checked;
		// Corners other than left-top are editable only when rounding is on and radii are set per
		// corner.
		bool f = cbRounding.Checked &&!cbSameRounding.Checked;
		udR1.Enabled = f;
		udR2.Enabled = f;
		udR3.Enabled = f;

		btnSample.Invalidate();

	}

	private void OnCheckBoxChanged(object sender, System.EventArgs e)
	{
		bool f = cbRounding.Checked &&!cbSameRounding.Checked;
		udR1.Enabled = f;
		udR2.Enabled = f;
		udR3.Enabled = f;
		if(cbSameRounding.Checked)
		{
			// Turning same rounding on copies the left-top radius to the other corners.
			udR1.Value = udR0.Value;
			udR2.Value = udR0.Value;
			udR3.Value = udR0.Value;
		}
	}

	private void PaintMe()
	{
		// Only the caption changes here; btnSample_Paint draws the border itself.
		if (this.LineStyle == BorderStyleEnum.None)
			btnSample.Text = Localizer.GetString("No border");
		else if (this.LineStyle == BorderStyleEnum.Empty)
			btnSample.Text = Localizer.GetString("Empty border");
		else 
			btnSample.Text = Localizer.GetString("Sample border");
	}
}
