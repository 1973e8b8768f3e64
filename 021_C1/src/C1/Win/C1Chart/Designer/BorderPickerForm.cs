/*
 * Shows a small dialog for editing a border's style, color, thickness and four corner radii, and
 * previews the result on a large sample button. The public properties read and write the child
 * controls directly, so a caller sets them, calls ShowPicker, and then reads them back.
 * UpdateControls enables or disables controls from the chosen style and from whether the radii are
 * equal. The value handlers keep the radii in step when one rounding is used for all corners. They
 * also invalidate the sample, whose Paint handler builds a temporary border through
 * AnyBorder.FromStyle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using C1.Util.Styles.Borders;

namespace C1.Win.C1Chart.Designer
{
	internal class BorderPickerForm : C1.Win.C1ChartBase.PickerForm
	{
		private C1.Win.C1ChartBase.ColorPicker btnColor;
		private C1.Win.C1ChartBase.EnumPicker btnType;
		private System.Windows.Forms.NumericUpDown udThickness;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown udR2;
		private System.Windows.Forms.NumericUpDown udR0;
		private System.Windows.Forms.NumericUpDown udR1;
		private System.Windows.Forms.NumericUpDown udR3;
		private System.Windows.Forms.Button btnSample;
		private System.Windows.Forms.CheckBox cbSameRounding;
		private System.Windows.Forms.CheckBox cbRounding;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Guards onUDValueChanged against re-entry, because copying udR0 into udR1..udR3 raises
		/// ValueChanged on each of those controls again.
		/// </summary>
		private bool _ignoreUpDownEvents = false;

		internal BorderPickerForm(Control parentControl) : base(parentControl)
		{
			InitializeComponent();
			Version version = Environment.Version;
			if(version.Major == 1 && version.Minor == 0)
			{
				// the form is a bit too high for .NET 1.0
				// this resolves precision issue with MeasureString
				// in some cases. Task #118686
				Size = new Size(Size.Width, Size.Height - FontHeight);
			}

			if(parentControl != null)
				C1.Win.C1ChartBase.Utils.InitializeFormPosition(parentControl, this);

			// Empty is left out of the choices, but UpdateControls and UpdateSampleTextVisibility
			// still handle it when it arrives through the BorderStyle property.
			foreach (BorderStyleEnum bt in Enum.GetValues(typeof(BorderStyleEnum)))
				if (bt != BorderStyleEnum.Empty)
					btnType.Items.Add(bt);

			// InitializeComponent sets EnumValue to null, and UpdateControls casts it to
			// BorderStyleEnum, so the call is skipped until a real style is present.
			if (btnType.EnumValue is BorderStyleEnum)
				UpdateControls();
			
			//Do localization
			Localizer.ApplyControls(this, components);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.udR2 = new System.Windows.Forms.NumericUpDown();
			this.btnColor = new C1.Win.C1ChartBase.ColorPicker();
			this.btnType = new C1.Win.C1ChartBase.EnumPicker();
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
			this.udR2.ValueChanged += new System.EventHandler(this.onUDValueChanged);
			// 
			// btnColor
			// 
			this.btnColor.Location = new System.Drawing.Point(96, 112);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(88, 23);
			this.btnColor.TabIndex = 4;
			this.btnColor.Text = "Color";
			this.btnColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnColor.Click += new System.EventHandler(this.onUDValueChanged);
			// 
			// btnType
			// 
			this.btnType.Location = new System.Drawing.Point(8, 112);
			this.btnType.Name = "btnType";
			this.btnType.Size = new System.Drawing.Size(80, 23);
			this.btnType.TabIndex = 5;
			this.btnType.Text = "Type";
			this.btnType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnType.EnumValue = null;
			this.btnType.Click += new System.EventHandler(this.btnType_Click);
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
			this.udThickness.ValueChanged += new System.EventHandler(this.onUDValueChanged);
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
			this.udR0.ValueChanged += new System.EventHandler(this.onUDValueChanged);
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
			this.udR1.ValueChanged += new System.EventHandler(this.onUDValueChanged);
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
			this.udR3.ValueChanged += new System.EventHandler(this.onUDValueChanged);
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
			this.Load += new System.EventHandler(this.onLoad);
			((System.ComponentModel.ISupportInitialize)(this.udR2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udR0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udR1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udR3)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Public

		/// <summary>
		/// A bound that is zero or negative leaves its limit unchanged; for example,
		/// SetMaximumValue(0, 10) changes only the four radius limits, and Thickness keeps 1..100.
		/// </summary>
		internal void SetMaximumValue(int maxThick, int maxR)
		{
			if(maxThick > 0)
				udThickness.Maximum = maxThick;
			if(maxR > 0)
			{
				udR0.Maximum = maxR;
				udR1.Maximum = maxR;
				udR2.Maximum = maxR;
				udR3.Maximum = maxR;
			}
		}

		public BorderStyleEnum BorderStyle
		{
			get { return (BorderStyleEnum)btnType.EnumValue; }
			set { btnType.EnumValue = value; }
		}

		public Color Color
		{
			get { return btnColor.PickedColor; }
			set { btnColor.PickedColor = value; }
		}

		public int Thickness
		{
			get { return (int)udThickness.Value; }
			// CheckUpDown clamps the value first, because NumericUpDown rejects a Value outside
			// Minimum..Maximum; for example, Thickness = 0 stores 1.
			set { udThickness.Value = CheckUpDown(udThickness, value); }
		}

		public int R0
		{
			get { return (int)udR0.Value; }
			set { udR0.Value = CheckUpDown(udR0, value); }
		}

		public int R1
		{
			get 
			{ 
				// With one rounding for all corners only udR0 is editable, so the getters of R1,
				// R2 and R3 report udR0 even if the other controls still hold older values.
				if(cbSameRounding.Checked)
					return (int)udR0.Value;
				else
					return (int)udR1.Value; 
			}
			set { udR1.Value = CheckUpDown(udR1, value); }
		}

		public int R2
		{
			get 
			{ 
				if(cbSameRounding.Checked)
					return (int)udR0.Value;
				else
					return (int)udR2.Value; 
			}
			set { udR2.Value = CheckUpDown(udR2, value); }
		}

		public int R3
		{
			get 
			{ 
				if(cbSameRounding.Checked)
					return (int)udR0.Value;
				else
					return (int)udR3.Value; 
			}
			set { udR3.Value = CheckUpDown(udR3, value); }
		}

		public DialogResult ShowPicker()
		{
			return base.ShowAtParent();
		}

		#endregion
		#region Private

		/// <summary>
		/// Clamps into the control's range; for example, with Maximum 20 a value of 35 becomes 20,
		/// and with Minimum 1 a value of -3 becomes 1.
		/// </summary>
		int CheckUpDown(NumericUpDown ud, int value)
		{
			if(value < (int)ud.Minimum)
				value = (int)ud.Minimum;
			else if(value > (int)ud.Maximum)
				value = (int)ud.Maximum;
			return value;
		}

		protected override bool CanClose
		{
			// Keeps the form open while either picker reports IsHweelDown.
			get { return !btnColor.IsHweelDown && !btnType.IsHweelDown; }
		}
		
		private void onLoad(object sender, System.EventArgs e)
		{
			// Runs after the caller has set the properties, so the type text, sample caption and
			// enabled states reflect those values.
			btnType.Text = btnType.EnumValue.ToString();
			UpdateSampleTextVisibility();
			UpdateControls();
		}

		private void UpdateControls()
		{
			// check what we got first
			BorderStyleEnum bsType = (BorderStyleEnum)btnType.EnumValue;
			// Color is disabled for Inset, Raised, None and Empty, while thickness is disabled
			// only for None.
			if (bsType == BorderStyleEnum.Inset ||
				bsType == BorderStyleEnum.Raised ||
				bsType == BorderStyleEnum.None || 
				bsType == BorderStyleEnum.Empty)
				btnColor.Enabled = false;
			else
				btnColor.Enabled = true;

			if (bsType == BorderStyleEnum.None)
				udThickness.Enabled = false;
			else
				udThickness.Enabled = true;
			label1.Enabled = udThickness.Enabled;
				
			// rounding related controls
			if (bsType != BorderStyleEnum.None)
			{
				cbRounding.Enabled = true;
				cbSameRounding.Enabled = true;
				// Setting the check boxes below also runs their CheckedChanged handlers. For
				// example, radii 3,3,3,3 check both boxes and leave only udR0 enabled, 0,0,0,0
				// turn rounding off, and 2,5,2,5 enable all four controls.
				if (udR0.Value == udR1.Value && udR1.Value == udR2.Value && udR2.Value == udR3.Value)
				{
					if(udR0.Value == 0)
					{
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
				else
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

		private void btnType_Click(object sender, System.EventArgs e)
		{
			btnType.Text = btnType.EnumValue.ToString();
			UpdateControls();
			UpdateSampleTextVisibility();
			btnSample.Invalidate();
		}

		private void onUDValueChanged(object sender, System.EventArgs e)
		{
			// check for recursive call
			if (_ignoreUpDownEvents)
				return;
			_ignoreUpDownEvents = true;

			btnSample.Invalidate();

			// Copying udR0 into the others is what keeps a single radius applied to all corners.
			if (cbSameRounding.Checked)
				this.udR3.Value = this.udR2.Value = this.udR1.Value = this.udR0.Value;

			_ignoreUpDownEvents = false;
		}


		private void btnSample_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(btnType.EnumValue is BorderStyleEnum)
			{
				Border b;
				// Without rounding the overload without radii is used; otherwise all four corners
				// come from udR0 when one rounding is shared.
				if(cbRounding.Checked)
				{
					int r0, r1, r2, r3;
					if(cbSameRounding.Checked)
					{
						int same = (int)udR0.Value;
						r3 = same;
						r2 = same;
						r1 = same;
						r0 = same;
					}
					else
					{
						r0 = (int)udR0.Value;
						r1 = (int)udR1.Value;
						r2 = (int)udR2.Value;
						r3 = (int)udR3.Value;
					}
					b = AnyBorder.FromStyle((BorderStyleEnum)btnType.EnumValue, btnColor.PickedColor, (int)udThickness.Value, 
						r0, r1, r2, r3);

				}
				else
				{
					b = AnyBorder.FromStyle((BorderStyleEnum)btnType.EnumValue, btnColor.PickedColor, (int)udThickness.Value);
				}
				Rectangle r = btnSample.ClientRectangle;
				// Shrinking the client rectangle by 8 pixels on each side leaves a margin between
				// the border and the button edge.
				r.Inflate(-8, -8);
				b.Paint(e.Graphics, r);
				// The border is built anew on each paint and disposed straight after drawing.
				b.Dispose();
			}
		}

		private void btnSample_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void cbRounding_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning rounding off zeroes every radius, which reaches onUDValueChanged and so also
			// refreshes the sample.
			if(!cbRounding.Checked)
				udR0.Value = udR1.Value = udR2.Value = udR3.Value = 0;

			cbSameRounding.Enabled = cbRounding.Checked;
			udR0.Enabled = cbRounding.Checked;

			bool enableTheRest = cbRounding.Checked && !cbSameRounding.Checked;
			udR1.Enabled = enableTheRest;
			udR2.Enabled = enableTheRest;
			udR3.Enabled = enableTheRest;
			btnSample.Invalidate();
		}

		private void cbSameRounding_CheckedChanged(object sender, System.EventArgs e)
		{
			bool enable = cbRounding.Checked && !cbSameRounding.Checked;
			this.udR1.Enabled = enable;
			this.udR2.Enabled = enable;
			this.udR3.Enabled = enable;

			// Checking the box copies udR0 into the other three radii, so they match at once.
			if(this.cbSameRounding.Checked)
				this.udR1.Value = this.udR2.Value = this.udR3.Value = this.udR0.Value;
		}

		/// <summary>
		/// Updates the text of the sample button for the current border style
		/// </summary>
		private void UpdateSampleTextVisibility()
		{
			// The caption is localized, and for None and Empty it replaces the sample text, since
			// the sample draws nothing visible there.
			if (BorderStyle == BorderStyleEnum.None)
				btnSample.Text = Localizer.GetString("No border");
			else if (BorderStyle == BorderStyleEnum.Empty)
				btnSample.Text = Localizer.GetString("Empty border");
			else
				btnSample.Text = Localizer.GetString("Sample border");
		}
		#endregion

	}
}
