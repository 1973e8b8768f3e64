/*
 * Shows a ribbon track bar's numeric settings in up-down controls and writes edits back through
 * DesignerUtils property setters. PopulateProperties fills the controls with loading set, so their
 * ValueChanged events don't mark the form dirty. An edit sets dirty, and pending edits are applied
 * on Enter, when an up-down is validated, or when the form deactivates. The Enabled check box
 * skips dirty and is written at once. After each apply the controls are reloaded from the track
 * bar.
 */
using System;
using static C1.Win.Ribbon.Localization.DesignStrings;
using C1.Win.Ribbon;

internal class TrackBarFloatie : FloatieForm
{
	public TrackBarFloatie()
	{
		InitializeComponent();
		captionLabel.Text = MiscStrings.Miscellaneous;
	}

	/// <summary>
	/// trackBar is read by PopulateProperties and ApplyChanges, and the parameterless constructor
	/// leaves it null.
	/// </summary>
	public TrackBarFloatie(RibbonTrackBar trackBar) : this()
	{
		this.trackBar = trackBar;
	}

	protected override void PopulateProperties()
	{
		// While loading is set, OnValueChanged and OnEnabledCheckedChanged ignore the events
		// raised by these assignments.
		this.loading = true;
		this.minimumUpDown.Value = trackBar.Minimum;
		this.maximumUpDown.Value = trackBar.Maximum;
		this.valueUpDown.Value = trackBar.Value;
		this.stepUpDown.Value = trackBar.StepFrequency;
		this.tickUpDown.Value = trackBar.TickFrequency;
		this.widthUpDown.Value = trackBar.Width;
		this.delayUpDown.Value = trackBar.ButtonPressDelay;
		this.intervalUpDown.Value = trackBar.ButtonPressInterval;
		this.chkEnabled.Checked = trackBar.Enabled;
		this.loading = false;
	}

	private void OnValueChanged(object sender, EventArgs e)
	{
		if (!this.loading)
		{
			this.dirty = true;
		}
	}

	private void OnEnabledCheckedChanged(object sender, EventArgs e)
	{
		if (!this.loading)
		{
			DesignerUtils.GetProperty(trackBar, "Enabled").SetValue(trackBar, this.chkEnabled.Checked);
		}
	}

	protected override void OnDeactivate(EventArgs e)
	{
		if (this.dirty)
		{
			this.ApplyChanges();
		}
		base.OnDeactivate(e);
	}

	private void OnUpDownKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		// Enter applies only when edits are pending, and setting Handled stops the key from going
		// further.
		if (this.dirty && e.KeyChar == '\r')
		{
			this.ApplyChanges();
			e.Handled = true;
		}
	}

	private void OnUpDownValidated(object sender, EventArgs e)
	{
		if (this.dirty)
		{
			this.ApplyChanges();
		}
	}

	private void ApplyChanges()
	{
		// Cleared before the setters run, so a failed apply is not retried on the next Validated
		// or Deactivate.
		this.dirty = false;
		int minimum = (int)this.minimumUpDown.Value;
		int maximum = (int)this.maximumUpDown.Value;
		int value = (int)this.valueUpDown.Value;
		// Clamps so that minimum ≤ value ≤ maximum. For example, minimum 10, maximum 5 and value
		// 20 become maximum 10 and value 10.
		if (maximum < minimum)
		{
			maximum = minimum;
		}
		if (value < minimum)
		{
			value = minimum;
		}
		if (value > maximum)
		{
			value = maximum;
		}
		try
		{
			// The setters run in order, so an exception skips the remaining ones and is reported
			// through the owner's RibbonHost.
			DesignerUtils.GetProperty(trackBar, "Minimum").SetValue(trackBar, minimum);
			DesignerUtils.GetProperty(trackBar, "Maximum").SetValue(trackBar, maximum);
			DesignerUtils.GetProperty(trackBar, "Value").SetValue(trackBar, value);
			DesignerUtils.GetProperty(trackBar, "StepFrequency").SetValue(trackBar, (int)this.stepUpDown.Value);
			DesignerUtils.GetProperty(trackBar, "TickFrequency").SetValue(trackBar, (int)this.tickUpDown.Value);
			DesignerUtils.GetProperty(trackBar, "Width").SetValue(trackBar, (int)this.widthUpDown.Value);
			DesignerUtils.GetProperty(trackBar, "ButtonPressDelay").SetValue(trackBar, (int)this.delayUpDown.Value);
			DesignerUtils.GetProperty(trackBar, "ButtonPressInterval").SetValue(trackBar, (int)this.intervalUpDown.Value);
		}
		catch (Exception ex)
		{
			floatieOwner.RibbonHost.ShowError(ex);
		}
		// Reloads the controls so they show what the track bar actually holds, including clamped
		// values or ones left unchanged by an error.
		this.PopulateProperties();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.widthUpDown = new System.Windows.Forms.NumericUpDown();
		this.label8 = new System.Windows.Forms.Label();
		this.intervalUpDown = new System.Windows.Forms.NumericUpDown();
		this.label7 = new System.Windows.Forms.Label();
		this.delayUpDown = new System.Windows.Forms.NumericUpDown();
		this.label6 = new System.Windows.Forms.Label();
		this.tickUpDown = new System.Windows.Forms.NumericUpDown();
		this.label5 = new System.Windows.Forms.Label();
		this.stepUpDown = new System.Windows.Forms.NumericUpDown();
		this.label4 = new System.Windows.Forms.Label();
		this.valueUpDown = new System.Windows.Forms.NumericUpDown();
		this.label3 = new System.Windows.Forms.Label();
		this.maximumUpDown = new System.Windows.Forms.NumericUpDown();
		this.label2 = new System.Windows.Forms.Label();
		this.minimumUpDown = new System.Windows.Forms.NumericUpDown();
		this.label1 = new System.Windows.Forms.Label();
		this.chkEnabled = new System.Windows.Forms.CheckBox();
		this.captionPanel.SuspendLayout();
		this.contentPanel.SuspendLayout();
		this.groupBox1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.widthUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.intervalUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.delayUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.tickUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.stepUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.valueUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.maximumUpDown).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.minimumUpDown).BeginInit();
		this.SuspendLayout();
		this.captionPanel.Size = new System.Drawing.Size(346, 19);
		this.contentPanel.Controls.Add(this.groupBox1);
		this.contentPanel.Size = new System.Drawing.Size(346, 191);
		this.contentPanel.TabIndex = 0;
		this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
		this.contentPanel.Controls.SetChildIndex(this.groupBox1, 0);
		this.resetLink.Visible = false;
		this.captionLabel.Size = new System.Drawing.Size(328, 15);
		this.captionLabel.TabIndex = 0;
		this.groupBox1.Controls.Add(this.widthUpDown);
		this.groupBox1.Controls.Add(this.label8);
		this.groupBox1.Controls.Add(this.intervalUpDown);
		this.groupBox1.Controls.Add(this.label7);
		this.groupBox1.Controls.Add(this.delayUpDown);
		this.groupBox1.Controls.Add(this.label6);
		this.groupBox1.Controls.Add(this.tickUpDown);
		this.groupBox1.Controls.Add(this.label5);
		this.groupBox1.Controls.Add(this.stepUpDown);
		this.groupBox1.Controls.Add(this.label4);
		this.groupBox1.Controls.Add(this.valueUpDown);
		this.groupBox1.Controls.Add(this.label3);
		this.groupBox1.Controls.Add(this.maximumUpDown);
		this.groupBox1.Controls.Add(this.label2);
		this.groupBox1.Controls.Add(this.minimumUpDown);
		this.groupBox1.Controls.Add(this.label1);
		this.groupBox1.Controls.Add(this.chkEnabled);
		this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.groupBox1.Location = new System.Drawing.Point(12, 6);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(321, 174);
		this.groupBox1.TabIndex = 0;
		this.groupBox1.TabStop = false;
		this.widthUpDown.Location = new System.Drawing.Point(227, 84);
		this.widthUpDown.Maximum = new decimal(new int[]
		{
			1000,
			0,
			0,
			0
		});
		this.widthUpDown.Name = "widthUpDown";
		this.widthUpDown.Size = new System.Drawing.Size(80, 21);
		this.widthUpDown.TabIndex = 11;
		this.widthUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.widthUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.widthUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label8.AutoSize = true;
		this.label8.Location = new System.Drawing.Point(224, 68);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(39, 13);
		this.label8.TabIndex = 10;
		this.label8.Text = "Width:";
		this.intervalUpDown.Location = new System.Drawing.Point(119, 139);
		this.intervalUpDown.Maximum = new decimal(new int[]
		{
			10000,
			0,
			0,
			0
		});
		this.intervalUpDown.Name = "intervalUpDown";
		this.intervalUpDown.Size = new System.Drawing.Size(80, 21);
		this.intervalUpDown.TabIndex = 15;
		this.intervalUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.intervalUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.intervalUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label7.AutoSize = true;
		this.label7.Location = new System.Drawing.Point(116, 123);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(107, 13);
		this.label7.TabIndex = 14;
		this.label7.Text = "ButtonPressInterval:";
		this.delayUpDown.Location = new System.Drawing.Point(11, 139);
		this.delayUpDown.Maximum = new decimal(new int[]
		{
			10000,
			0,
			0,
			0
		});
		this.delayUpDown.Name = "delayUpDown";
		this.delayUpDown.Size = new System.Drawing.Size(80, 21);
		this.delayUpDown.TabIndex = 13;
		this.delayUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.delayUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.delayUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label6.AutoSize = true;
		this.label6.Location = new System.Drawing.Point(8, 123);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(96, 13);
		this.label6.TabIndex = 12;
		this.label6.Text = "ButtonPressDelay:";
		this.tickUpDown.Location = new System.Drawing.Point(119, 84);
		this.tickUpDown.Maximum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			0
		});
		this.tickUpDown.Minimum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			-2147483648
		});
		this.tickUpDown.Name = "tickUpDown";
		this.tickUpDown.Size = new System.Drawing.Size(80, 21);
		this.tickUpDown.TabIndex = 9;
		this.tickUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.tickUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.tickUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label5.AutoSize = true;
		this.label5.Location = new System.Drawing.Point(116, 68);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(80, 13);
		this.label5.TabIndex = 8;
		this.label5.Text = "TickFrequency:";
		this.stepUpDown.Location = new System.Drawing.Point(11, 84);
		this.stepUpDown.Maximum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			0
		});
		this.stepUpDown.Minimum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			-2147483648
		});
		this.stepUpDown.Name = "stepUpDown";
		this.stepUpDown.Size = new System.Drawing.Size(80, 21);
		this.stepUpDown.TabIndex = 7;
		this.stepUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.stepUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.stepUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label4.AutoSize = true;
		this.label4.Location = new System.Drawing.Point(8, 68);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(84, 13);
		this.label4.TabIndex = 6;
		this.label4.Text = "StepFrequency:";
		this.valueUpDown.Location = new System.Drawing.Point(227, 29);
		this.valueUpDown.Maximum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			0
		});
		this.valueUpDown.Minimum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			-2147483648
		});
		this.valueUpDown.Name = "valueUpDown";
		this.valueUpDown.Size = new System.Drawing.Size(80, 21);
		this.valueUpDown.TabIndex = 5;
		this.valueUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.valueUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.valueUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(224, 13);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(37, 13);
		this.label3.TabIndex = 4;
		this.label3.Text = "Value:";
		this.maximumUpDown.Location = new System.Drawing.Point(119, 29);
		this.maximumUpDown.Maximum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			0
		});
		this.maximumUpDown.Minimum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			-2147483648
		});
		this.maximumUpDown.Name = "maximumUpDown";
		this.maximumUpDown.Size = new System.Drawing.Size(80, 21);
		this.maximumUpDown.TabIndex = 3;
		this.maximumUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.maximumUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.maximumUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(116, 13);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(55, 13);
		this.label2.TabIndex = 2;
		this.label2.Text = "Maximum:";
		this.minimumUpDown.Location = new System.Drawing.Point(11, 29);
		this.minimumUpDown.Maximum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			0
		});
		this.minimumUpDown.Minimum = new decimal(new int[]
		{
			1000000000,
			0,
			0,
			-2147483648
		});
		this.minimumUpDown.Name = "minimumUpDown";
		this.minimumUpDown.Size = new System.Drawing.Size(80, 21);
		this.minimumUpDown.TabIndex = 1;
		this.minimumUpDown.ValueChanged += new System.EventHandler(this.OnValueChanged);
		this.minimumUpDown.Validated += new System.EventHandler(this.OnUpDownValidated);
		this.minimumUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnUpDownKeyPress);
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(8, 13);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(51, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "Minimum:";
		this.chkEnabled.AutoSize = true;
		this.chkEnabled.Location = new System.Drawing.Point(237, 143);
		this.chkEnabled.Name = "chkEnabled";
		this.chkEnabled.Size = new System.Drawing.Size(64, 17);
		this.chkEnabled.TabIndex = 16;
		this.chkEnabled.Text = "Enabled";
		this.chkEnabled.UseVisualStyleBackColor = true;
		this.chkEnabled.CheckedChanged += new System.EventHandler(this.OnEnabledCheckedChanged);
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(346, 210);
		base.Name = "TrackBarFloatieForm";
		this.captionPanel.ResumeLayout(false);
		this.contentPanel.ResumeLayout(false);
		this.contentPanel.PerformLayout();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.widthUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.intervalUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.delayUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.tickUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.stepUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.valueUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.maximumUpDown).EndInit();
		((System.ComponentModel.ISupportInitialize)this.minimumUpDown).EndInit();
		this.ResumeLayout(false);
	}

	private RibbonTrackBar trackBar;

	private bool loading;

	/// <summary>
	/// Set by up-down edits made outside loading and cleared by ApplyChanges.
	/// </summary>
	private bool dirty;

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.GroupBox groupBox1;

	private System.Windows.Forms.CheckBox chkEnabled;

	private System.Windows.Forms.Label label1;

	private System.Windows.Forms.NumericUpDown valueUpDown;

	private System.Windows.Forms.Label label3;

	private System.Windows.Forms.NumericUpDown maximumUpDown;

	private System.Windows.Forms.Label label2;

	private System.Windows.Forms.NumericUpDown minimumUpDown;

	private System.Windows.Forms.NumericUpDown tickUpDown;

	private System.Windows.Forms.Label label5;

	private System.Windows.Forms.NumericUpDown stepUpDown;

	private System.Windows.Forms.Label label4;

	private System.Windows.Forms.NumericUpDown intervalUpDown;

	private System.Windows.Forms.Label label7;

	private System.Windows.Forms.NumericUpDown delayUpDown;

	private System.Windows.Forms.Label label6;

	private System.Windows.Forms.NumericUpDown widthUpDown;

	private System.Windows.Forms.Label label8;
}
