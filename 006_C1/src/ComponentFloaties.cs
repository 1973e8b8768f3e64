using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.Ribbon.Localization;

/// <summary>
/// Floating editor of a component's other settings: a property grid over the component.
/// </summary>
internal class ComponentFloatie : FloatieForm
{
	private readonly PropertyGrid _grid = new PropertyGrid();

	public ComponentFloatie(IComponent component)
	{
		targetComponent = component;
		captionLabel.Text = DesignStrings.MiscStrings.MiscSettings;
		resetLink.Visible = false;
		_grid.Dock = DockStyle.Fill;
		_grid.ToolbarVisible = false;
		_grid.HelpVisible = false;
		contentPanel.Controls.Add(_grid);
		_grid.BringToFront();
	}

	protected override void PopulateProperties()
	{
		_grid.SelectedObject = targetComponent;
	}
}

/// <summary>
/// Floating editor of a component's image: the image (its first property of type <see cref="Image"/>, or the
/// <see cref="PropertyDescriptor"/> set), with buttons that load it from a file or clear it.
/// </summary>
internal class ComponentImageFloatie : FloatieForm
{
	private readonly PictureBox _preview = new PictureBox();
	private readonly Button _choose = new Button();
	private readonly Button _clear = new Button();
	private PropertyDescriptor _property;

	public ComponentImageFloatie(IComponent component)
	{
		targetComponent = component;
		captionLabel.Text = DesignStrings.MiscStrings.ChangeImage;
		_preview.Location = new Point(8, 8);
		_preview.Size = new Size(48, 48);
		_preview.SizeMode = PictureBoxSizeMode.CenterImage;
		_preview.BorderStyle = BorderStyle.FixedSingle;
		_choose.Text = "...";
		_choose.Location = new Point(64, 8);
		_choose.Click += new EventHandler(OnChoose);
		_clear.Text = "X";
		_clear.Location = new Point(64, 36);
		_clear.Click += new EventHandler(OnClear);
		contentPanel.Controls.AddRange(new Control[] { _preview, _choose, _clear });
		foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(component))
		{
			if (pd.PropertyType == typeof(Image) && !pd.IsReadOnly)
			{
				_property = pd;
				break;
			}
		}
	}

	/// <summary>Gets or sets the image property edited.</summary>
	internal PropertyDescriptor PropertyDescriptor
	{
		get { return _property; }
		set
		{
			_property = value;
			RefreshState();
		}
	}

	/// <summary>Makes the floatie topmost again (after a modal dialog opened from it).</summary>
	internal void SetTopMost()
	{
		TopMost = true;
	}

	/// <summary>Lets a modal dialog opened from the floatie come above it.</summary>
	internal void HideTopMost()
	{
		TopMost = false;
	}

	protected override void PopulateProperties()
	{
		_preview.Image = _property != null ? (Image)_property.GetValue(targetComponent) : null;
		_choose.Enabled = _clear.Enabled = _property != null;
	}

	protected override bool IsResetAvailable()
	{
		return _property != null && _property.CanResetValue(targetComponent);
	}

	protected override void ResetProperties()
	{
		ResetProperty(_property.Name);
		RefreshState();
	}

	private void OnChoose(object sender, EventArgs e)
	{
		using (OpenFileDialog dlg = new OpenFileDialog())
		{
			dlg.Filter = "Images|*.png;*.bmp;*.gif;*.jpg;*.jpeg;*.ico|*.*|*.*";
			dropDownOpen = true;
			try
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
					SetPropertyValue(_property.Name, Image.FromFile(dlg.FileName));
			}
			finally
			{
				dropDownOpen = false;
			}
		}
	}

	private void OnClear(object sender, EventArgs e)
	{
		SetPropertyValue(_property.Name, null);
	}
}
