/*
 * Shows a small dialog for editing a border: a style list, a color swatch, a thickness spinner and
 * four corner-radius spinners, above a button that previews the result. Callers set the public
 * properties, call ShowDialog, then read the properties back. Each spinner, color or style change
 * repaints the preview, and the selected style decides through setControlState which controls are
 * enabled. While "same rounding" is checked, udR0 drives the other three radii, both in the
 * spinners and in the values the getters return. Clicking the preview closes the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1Chart3D;

internal class BorderPickerForm : DialogBase {

	private ColorButton btnColor;
	private TypeButton btnType;
	private global::System.Windows.Forms.NumericUpDown udThickness;
	private global::System.Windows.Forms.Label label1;
	private global::System.Windows.Forms.NumericUpDown udR0;
	private global::System.Windows.Forms.NumericUpDown udR1;
	private global::System.Windows.Forms.NumericUpDown udR2;
	private global::System.Windows.Forms.NumericUpDown udR3;
	private global::System.Windows.Forms.Button btnSample;
	private global::System.Windows.Forms.CheckBox cbSameRounding;
	private global::System.Windows.Forms.CheckBox cbRounding;
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// Re-entrancy guard for UpdateSample: copying udR0 into the other radius spinners raises their
	/// ValueChanged events, which would call UpdateSample again.
	/// </summary>
	private bool bUpdateRounding = false;

	internal BorderPickerForm(Control owner) : base(owner) {
		this.InitializeComponent();

		// fix for .NET 1.0
		Version ver = Environment.Version;
		if (ver.Major == 1 && ver.Minor == 0)
			this.Size = new Size(this.Size.Width, this.Size.Height - this.FontHeight);

		// With no owner the form is not moved; StartPosition is Manual, so it stays at its current
		// Location.
		if (owner!=null)
			NumericHelpers.PositionFormBelowControl(owner,this);

		// NotSet is left out of the type list, so the user can only pick a concrete style.
		foreach(C1.Win.C1Chart3D.BorderStyleEnum style in System.Enum.GetValues(typeof(C1.Win.C1Chart3D.BorderStyleEnum)))
		{
			if (style != C1.Win.C1Chart3D.BorderStyleEnum.NotSet)
			{
				btnType.Items.Add(style);
			}
		}

		this.ApplyCaptionLayout();

		// localize controls
		Localizer.ApplyFormLocalization(this, this.components);
	}
	
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && this.components != null ) {
			this.components.Dispose();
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
		this.udR2 = new NumericUpDown();
		this.btnColor = new ColorButton();
		this.btnType = new TypeButton();
		this.udThickness = new NumericUpDown();
		this.label1 = new System.Windows.Forms.Label();
		this.udR0 = new NumericUpDown();
		this.udR1 = new NumericUpDown();
		this.udR3 = new NumericUpDown();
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
		// udR2
		// 
		this.udR2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR2.Location = new System.Drawing.Point(144, 208);
		this.udR2.Maximum = new System.Decimal(new int[] {
															 20,
															 0,
															 0,
															 0});
		this.udR2.Name = "udR2";
		this.udR2.Size = new System.Drawing.Size(40, 20);
		this.udR2.TabIndex = 1;
		this.udR2.ValueChanged += new System.EventHandler(this.UpdateSample);
		// 
		// btnColor
		// 
		this.btnColor.Location = new System.Drawing.Point(96, 112);
		this.btnColor.Name = "btnColor";
		this.btnColor.Size = new System.Drawing.Size(88, 23);
		this.btnColor.TabIndex = 4;
		this.btnColor.Text = "Color";
		this.btnColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnColor.Click += new System.EventHandler(this.UpdateSample);
		// 
		// btnType
		// 
		this.btnType.Location = new System.Drawing.Point(8, 112);
		this.btnType.Name = "btnType";
		this.btnType.Size = new System.Drawing.Size(80, 23);
		this.btnType.TabIndex = 5;
		this.btnType.Text = "Type";
		this.btnType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.btnType.SelectedItem = null;
		this.btnType.Click += new EventHandler(this.typeChanged);
		// 
		// udThickness
		// 
		this.udThickness.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udThickness.Location = new System.Drawing.Point(96, 144);
		this.udThickness.Maximum = new System.Decimal(new int[] {
																	100,
																	0,
																	0,
																	0});
		this.udThickness.Minimum = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
		this.udThickness.Name = "udThickness";
		this.udThickness.Size = new System.Drawing.Size(40, 20);
		this.udThickness.TabIndex = 6;
		this.udThickness.Value = new System.Decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
		this.udThickness.ValueChanged += new System.EventHandler(this.UpdateSample);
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
		// udR0
		// 
		this.udR0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR0.Location = new System.Drawing.Point(96, 176);
		this.udR0.Maximum = new System.Decimal(new int[] {
															 20,
															 0,
															 0,
															 0});
		this.udR0.Name = "udR0";
		this.udR0.Size = new System.Drawing.Size(40, 20);
		this.udR0.TabIndex = 8;
		this.udR0.ValueChanged += new System.EventHandler(this.UpdateSample);
		// 
		// udR1
		// 
		this.udR1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR1.Location = new System.Drawing.Point(144, 176);
		this.udR1.Maximum = new System.Decimal(new int[] {
															 20,
															 0,
															 0,
															 0});
		this.udR1.Name = "udR1";
		this.udR1.Size = new System.Drawing.Size(40, 20);
		this.udR1.TabIndex = 9;
		this.udR1.ValueChanged += new System.EventHandler(this.UpdateSample);
		// 
		// udR3
		// 
		this.udR3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.udR3.Location = new System.Drawing.Point(96, 208);
		this.udR3.Maximum = new System.Decimal(new int[] {
															 20,
															 0,
															 0,
															 0});
		this.udR3.Name = "udR3";
		this.udR3.Size = new System.Drawing.Size(40, 20);
		this.udR3.TabIndex = 10;
		this.udR3.ValueChanged += new System.EventHandler(this.UpdateSample);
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
		this.cbSameRounding.CheckedChanged += new System.EventHandler(this.cbSameRounding_CheckedChanged);
		// 
		// cbRounding
		// 
		this.cbRounding.Location = new System.Drawing.Point(8, 176);
		this.cbRounding.Name = "cbRounding";
		this.cbRounding.Size = new System.Drawing.Size(80, 20);
		this.cbRounding.TabIndex = 13;
		this.cbRounding.Text = "Rounding";
		this.cbRounding.CheckedChanged += new System.EventHandler(this.cbRounding_CheckedChanged);
		// 
		// BorderPickerForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(190, 262);
		this.ControlBox = false;
		this.Controls.Add(this.cbRounding);
		this.Controls.Add(this.cbSameRounding);
		this.Controls.Add(this.btnSample);
		this.Controls.Add(this.udR3);
		this.Controls.Add(this.udR1);
		this.Controls.Add(this.udR0);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.udThickness);
		this.Controls.Add(this.btnType);
		this.Controls.Add(this.btnColor);
		this.Controls.Add(this.udR2);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "BorderPickerForm";
		this.ShowInTaskbar = false;
		this.ShowIcon = false;
		this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
		this.Load += new System.EventHandler(this.BorderPickerForm_Load);
		((System.ComponentModel.ISupportInitialize)(this.udR2)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udThickness)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udR0)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udR1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udR3)).EndInit();
		this.ResumeLayout(false);
	}
	#endregion

	/// <summary>
	/// A limit of zero or less leaves the designer maximums in place (100 for thickness, 20 for
	/// each radius); for example SetMaximums(-1, 8) caps only the four radii, at 8. The first
	/// argument caps thickness, not a radius.
	/// </summary>
	internal void SetMaximums(int hRound, int vRound) {
		if (hRound > 0) {
			udThickness.Maximum = hRound;
		}
		if (vRound > 0) {
			udR0.Maximum = vRound;
			udR1.Maximum = vRound;
			udR2.Maximum = vRound;
			udR3.Maximum = vRound;
		}
	}

	/// <summary>
	/// Clamps value into the spinner's range so assigning it to Value cannot throw; with
	/// udThickness (1 to 100), 0 becomes 1 and 250 becomes 100. SetMaximums has to run before the
	/// setters for its limits to take part in this clamp.
	/// </summary>
	int CheckRound(NumericUpDown ud, int value) {
		if(value < ud.Minimum) 
			value = (int)ud.Minimum;
		else if(value > ud.Maximum)
			value = (int)ud.Maximum;

		return value;
	}
	
	public BorderStyleEnum SelectedBorderStyle {
		// Unboxing fails if no style has been assigned, because SelectedItem starts out null.
		get { return (BorderStyleEnum)this.btnType.SelectedItem; }
		set { this.btnType.SelectedItem = value;}
	}

	public Color SelectedColor {
		get { return this.btnColor.SwatchColor; }
		set { this.btnColor.SwatchColor = value; }
	}

	public int Thickness {
		get { return (int)this.udThickness.Value; }
		set { this.udThickness.Value = CheckRound(this.udThickness, value); }
	}

	public int RoundingLeftTop {
		get { return (int)this.udR0.Value; }
		set { this.udR0.Value = CheckRound(this.udR0, value); }
	}

	public int RoundingRightTop {
		// While "same rounding" is checked, this getter and the next two report udR0, whatever the
		// other spinners hold.
		get { return (this.cbSameRounding.Checked) ? (int)this.udR0.Value : (int)this.udR1.Value; }
		set { this.udR1.Value = CheckRound(this.udR1, value); }
	}

	public int RoundingRightBottom {
		get { return (this.cbSameRounding.Checked) ? (int)this.udR0.Value : (int)this.udR2.Value; }
		set { this.udR2.Value = CheckRound(this.udR2, value); }
	}

	public int BorderFactory {
		get { return (this.cbSameRounding.Checked) ? (int)this.udR0.Value : (int)this.udR3.Value; }
		set { this.udR3.Value = CheckRound(this.udR3, value); }
	}

	/// <summary>
	/// Hides Form.ShowDialog and delegates to the base class Show; callers read the properties
	/// after it returns.
	/// </summary>
	public new DialogResult ShowDialog() {
		return base.Show();
	}

	/// <summary>
	/// SelectedBorderStyle must be set before the form loads, since the caption, preview text and
	/// enabled state all come from it.
	/// </summary>
	private void BorderPickerForm_Load(object sender, System.EventArgs e) {
		this.btnType.Text = this.btnType.SelectedItem.ToString();
		this.updateButtonText();
		this.setControlState();
	}

	/// <summary>
	/// Input counts as invalid while either the color button or the type button reports itself
	/// pressed.
	/// </summary>
	protected override bool IsInputValid {
		get{
			return !this.btnColor.IsPressed && !((BorderControlBase)this.btnType).IsPressed;
		}
	}		
	
	private void setControlState() {
		BorderStyleEnum style = (BorderStyleEnum)this.btnType.SelectedItem;
		// Color is editable for every style except Inset, Raised, None and Empty; thickness for
		// every style except None.
		if (style == BorderStyleEnum.Inset || style == BorderStyleEnum.Raised || style == BorderStyleEnum.None || style == BorderStyleEnum.Empty) {
			this.btnColor.Enabled = false;
		}
		else {
			this.btnColor.Enabled = true;
		}
		this.udThickness.Enabled = style != BorderStyleEnum.None;
		this.label1.Enabled = this.udThickness.Enabled;

		if (style != BorderStyleEnum.None) {
			this.cbRounding.Enabled = true;
			this.cbSameRounding.Enabled = true;

			// The rounding mode is chosen from the current radii: all four zero means no rounding,
			// all equal and nonzero means one shared radius, anything else means per-corner radii.
			// For example 4,4,4,4 checks both boxes and leaves only udR0 editable.
			if (this.udR0.Value == this.udR1.Value && this.udR1.Value == this.udR2.Value && this.udR2.Value == this.udR3.Value) {
				if (this.udR0.Value == 0) {
					this.cbRounding.Checked = false;
					this.cbSameRounding.Checked = true;
					this.cbSameRounding.Enabled = false;
					this.udR0.Enabled = false;
					this.udR1.Enabled = false;
					this.udR2.Enabled = false;
					this.udR3.Enabled = false;
				}
				else {
					this.cbRounding.Checked = true;
					this.cbSameRounding.Checked = true;
					this.udR0.Enabled = true;
					this.udR1.Enabled = false;
					this.udR2.Enabled = false;
					this.udR3.Enabled = false;
				}
			}
			else {
				this.cbSameRounding.Checked = false;
				this.cbRounding.Checked = true;
				this.udR0.Enabled = true;
				this.udR1.Enabled = true;
				this.udR2.Enabled = true;
				this.udR3.Enabled = true;
			}
		}
		else {
			// None disables every rounding control but leaves the radius values as they are.
			this.cbRounding.Enabled = false;
			this.cbSameRounding.Enabled = false;
			this.udR0.Enabled = false;
			this.udR1.Enabled = false;
			this.udR2.Enabled = false;
			this.udR3.Enabled = false;
		}
	}
	
	/// <summary>
	/// Re-derives the caption, enabled state and preview text from the newly selected style, then
	/// repaints the preview.
	/// </summary>
	private void typeChanged(object sender, EventArgs e) {
		this.btnType.Text = this.btnType.SelectedItem.ToString();
		this.setControlState();
		this.updateButtonText();
		this.btnSample.Invalidate();
	}

	/// <summary>
	/// Example: with same rounding on, changing udR0 to 5 repaints and sets udR1..udR3 to 5; their
	/// own ValueChanged calls return at once because the flag is set.
	/// </summary>
	private void UpdateSample(object sender, EventArgs e) {
		if (this.bUpdateRounding) return;

		this.bUpdateRounding = true;
		this.btnSample.Invalidate();
		if (this.cbSameRounding.Checked) {
			this.udR3.Value = this.udR2.Value = this.udR1.Value = this.udR0.Value;
		}
		this.bUpdateRounding = false;
	}

	private void btnSample_Paint(object sender, PaintEventArgs e) {
		// Nothing is drawn until a border style has been assigned; btnType.SelectedItem is null when the
		// form is created.
		if (this.btnType.SelectedItem is BorderStyleEnum) {
			Border2 border;
			// Without rounding, Create is used and the radii are ignored; with shared rounding all
			// four corners take udR0.
			if (this.cbRounding.Checked) {
				int r0, r1, r2, r3;
				if(this.cbSameRounding.Checked)
					r0 = r1 = r2 = r3 = (int)this.udR0.Value;
				else {
					r0 = (int)this.udR0.Value;
					r1 = (int)this.udR1.Value;
					r2 = (int)this.udR2.Value;
					r3 = (int)this.udR3.Value;
				}

				// The selected value is cast to the other BorderStyleEnum by its underlying
				// number.
				border = global::BorderFactory.CreateWithMargins((C1.Util.Styles.Borders.BorderStyleEnum)this.btnType.SelectedItem,this.btnColor.SwatchColor,(int)this.udThickness.Value,r0,r1,r2,r3);
			}
			else {
				border = global::BorderFactory.Create((C1.Util.Styles.Borders.BorderStyleEnum)this.btnType.SelectedItem,this.btnColor.SwatchColor,(int)this.udThickness.Value);
			}

			Rectangle r = this.btnSample.ClientRectangle;
			// Shrinking by 8 pixels on each side turns the 176x96 client area into a 160x80
			// drawing area.
			r.Inflate(-8,-8);
			border.Draw(e.Graphics,r);
			// A new border object is built and disposed on every paint.
			border.Dispose();
		}
	}

	private void btnSample_Click(object sender, System.EventArgs e) {
		this.Close();
	}

	private void cbRounding_CheckedChanged(object sender, System.EventArgs e) {
		// Turning rounding off zeroes all four radii, so the getters then report 0 and
		// setControlState sees the no-rounding case.
		if (!this.cbRounding.Checked) {
			this.udR0.Value = this.udR1.Value = this.udR2.Value = this.udR3.Value = 0;
		}

		this.cbSameRounding.Enabled = this.cbRounding.Checked;
		this.udR0.Enabled = this.cbRounding.Checked;
		// The last three corners are editable only when rounding is on and not shared.
		this.udR1.Enabled = this.udR2.Enabled = this.udR3.Enabled = this.cbRounding.Checked && !this.cbSameRounding.Checked;			
		this.btnSample.Invalidate();
	}

	private void cbSameRounding_CheckedChanged(object sender, System.EventArgs e) {
		this.udR1.Enabled = this.udR2.Enabled = this.udR3.Enabled = this.cbRounding.Checked && !this.cbSameRounding.Checked;
		// Copying udR0 raises ValueChanged on each spinner whose value changes, and UpdateSample
		// then repaints the preview.
		if (this.cbSameRounding.Checked) {
			udR3.Value = udR2.Value = udR1.Value = udR0.Value;
		}
	}

	/// <summary>
	/// None and Empty get their own localized preview caption; every other style shows the generic
	/// sample text.
	/// </summary>
	private void updateButtonText() {
		if (this.SelectedBorderStyle == BorderStyleEnum.None) {
			btnSample.Text = Localizer.GetString("No border");
		}
		else if (this.SelectedBorderStyle == BorderStyleEnum.Empty) {
			btnSample.Text = Localizer.GetString("Empty border");
		}
		else {
			btnSample.Text = Localizer.GetString("Sample border");
		}
	}
}
