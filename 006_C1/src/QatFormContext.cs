using System.Drawing;
using System.Windows.Forms;
using static C1.Win.Ribbon.Localization.DesignStrings;
using C1.Win.Ribbon;

/// <summary>
/// The floatie of the Quick Access Toolbar's settings: whether it shows above the tabs or below the groups.
/// </summary>
internal class QatFormContext : FloatieForm
{
	private readonly RadioButton aboveButton = new RadioButton { Text = "Above the ribbon", AutoSize = true };
	private readonly RadioButton belowButton = new RadioButton { Text = "Below the ribbon", AutoSize = true };

	public QatFormContext(RibbonQat qat)
	{
		targetComponent = qat;
		captionLabel.Text = MiscStrings.QatLocation;
		resetLink.Visible = false;
		aboveButton.Location = new Point(12, 8);
		belowButton.Location = new Point(12, 34);
		belowButton.CheckedChanged += delegate { SetPropertyValue("BelowRibbon", belowButton.Checked); };
		contentPanel.Controls.Add(aboveButton);
		contentPanel.Controls.Add(belowButton);
		contentPanel.Height = 64;
	}

	protected override void PopulateProperties()
	{
		bool below = ((RibbonQat)targetComponent).BelowRibbon;
		belowButton.Checked = below;
		aboveButton.Checked = !below;
	}
}
