using System;
using System.Drawing;
using System.Windows.Forms;
using static C1.Win.Ribbon.Localization.DesignStrings;
using C1.Win.Ribbon;

/// <summary>
/// The floatie of a progress bar: its range, value, width and whether it is enabled. Each change is written
/// at once through the designer (the bar keeps its value inside the range, so the boxes show what it kept).
/// </summary>
internal class ProgressBarFloatie : FloatieForm
{
	private readonly NumericUpDown minimumUpDown = NewUpDown();
	private readonly NumericUpDown maximumUpDown = NewUpDown();
	private readonly NumericUpDown valueUpDown = NewUpDown();
	private readonly NumericUpDown widthUpDown = NewUpDown();
	private readonly CheckBox chkEnabled = new CheckBox();

	public ProgressBarFloatie(RibbonProgressBar progressBar)
	{
		targetComponent = progressBar;
		captionLabel.Text = MiscStrings.Miscellaneous;
		resetLink.Visible = false;
		int y = 8;
		foreach (var row in new[] { Tuple.Create("Minimum:", minimumUpDown), Tuple.Create("Maximum:", maximumUpDown),
			Tuple.Create("Value:", valueUpDown), Tuple.Create("Width:", widthUpDown) })
		{
			contentPanel.Controls.Add(new Label { Text = row.Item1, AutoSize = true, Location = new Point(12, y + 3) });
			row.Item2.Location = new Point(100, y);
			row.Item2.ValueChanged += OnValueChanged;
			contentPanel.Controls.Add(row.Item2);
			y += 28;
		}
		chkEnabled.Text = "Enabled";
		chkEnabled.Location = new Point(12, y);
		chkEnabled.CheckedChanged += delegate { SetPropertyValue("Enabled", chkEnabled.Checked); };
		contentPanel.Controls.Add(chkEnabled);
		contentPanel.Height = y + 32;
	}

	private static NumericUpDown NewUpDown()
	{
		return new NumericUpDown { Minimum = -1000000000, Maximum = 1000000000, Width = 80 };
	}

	protected override void PopulateProperties()
	{
		RibbonProgressBar bar = (RibbonProgressBar)targetComponent;
		minimumUpDown.Value = bar.Minimum;
		maximumUpDown.Value = bar.Maximum;
		valueUpDown.Value = bar.Value;
		widthUpDown.Value = bar.Width;
		chkEnabled.Checked = bar.Enabled;
	}

	private void OnValueChanged(object sender, EventArgs e)
	{
		string name = sender == minimumUpDown ? "Minimum" : sender == maximumUpDown ? "Maximum" : sender == valueUpDown ? "Value" : "Width";
		SetPropertyValue(name, (int)((NumericUpDown)sender).Value);
	}
}
