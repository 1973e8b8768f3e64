using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.CybeLor.Design
{
	/// <summary>
	/// Drop-down list of the installed font families, by name (the column editor's font box).
	/// </summary>
	internal class FontNameComboBox : ComboBox
	{
		public FontNameComboBox()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (FontFamily family in FontFamily.Families)
				Items.Add(family.Name);
		}
	}

	/// <summary>
	/// Hosts a <see cref="FontNameComboBox"/> on a tool strip.
	/// </summary>
	internal class FontComboHost : ToolStripControlHost
	{
		public FontComboHost() : base(new FontNameComboBox())
		{
		}

		public FontNameComboBox FontCombo
		{
			get { return (FontNameComboBox)Control; }
		}
	}

	/// <summary>
	/// Tool strip arrow beside a colour button: a click lets the user pick a colour,
	/// which becomes <see cref="Color"/> and raises <see cref="ColorChanged"/>.
	/// </summary>
	internal class ColorPickerItem : ToolStripDropDownButton
	{
		private Color _color = Color.Empty;

		public event EventHandler ColorChanged;

		public ColorPickerItem()
		{
			DisplayStyle = ToolStripItemDisplayStyle.None;
			AutoSize = false;
			Width = 12;
		}

		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			using (ColorDialog dlg = new ColorDialog())
			{
				dlg.Color = _color;
				if (dlg.ShowDialog() != DialogResult.OK)
					return;
				_color = dlg.Color;
			}
			if (ColorChanged != null)
				ColorChanged(this, EventArgs.Empty);
		}
	}
}
