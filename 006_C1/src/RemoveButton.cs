/*
 * Shows one IconEntry as a tile with its size text, label and icon, plus a small remove glyph
 * docked at the right of the top row. Clicking that glyph raises RemoveClicked, and handlers read
 * Source to tell which entry the tile stands for.
 */
using C1.Framework;
using System;
using System.Drawing;
using System.Windows.Forms;

	class RemoveButton : IconTextButton
	{
		#region CONSTRUCTORS
		internal RemoveButton(IconEntry source) : base()
		{
			_source = source;
			
			PrimaryText = _source.SizeText;
			SecondaryText = _source.Label;
			ButtonElement element = new ButtonElement() { HitTestable = true };
			IconElement icon = IconElement.CreateElement(RemoveIcon);
			//384714 MellaRa Scale is set incorrect for property grid on Windows source code
			icon.Size = this.ScaleToDeviceDPI(new System.Drawing.Size(22, 22));
			element.Children.Add(icon);
			element.Click += Element_Click;

			this.ContentPanel.AddChild(element, DockStyle.Right);

			SetButtonStyle(element);

			// The base placeholder is taken out of the column before the entry's own icon is
			// added, so only one icon shows.
			IconColumn.Children.Clear();
			Icon = IconElement.CreateElement(_source.Icon);
			IconColumn.Children.Add(Icon);
		}
		#endregion
		#region FIELDS
		readonly IconEntry _source;
		#endregion
		#region METHODS
		void SetButtonStyle(ButtonElement el)
		{
			el.Style = new Style()
			{
				Hot = new Style()
				{
					BackColor = Color.LightGray
				},
				Pressed = new Style()
				{
					BackColor = Color.Gray
				}
			};
		}
		#endregion

		#region events
		internal event EventHandler RemoveClicked;
		private void RemoveClickInvoke()
		{
			RemoveClicked?.Invoke(this, EventArgs.Empty);
		}
		private void Element_Click(object sender, EventArgs e)
		{
			RemoveClickInvoke();
		}
		#endregion
		#region Properties
		internal IconEntry Source => _source;
		/// <summary>
		/// Builds a new path icon on each access rather than sharing one instance.
		/// </summary>
		protected static C1PathIcon RemoveIcon => new C1PathIcon(
		"Remove") { Data = "M23.954 21.03l-9.184-9.095 9.092-9.174-2.832-2.807-9.09 9.179-9.176-9.088-2.81 2.81 9.186 9.105-9.095 9.184 2.81 2.81 9.112-9.192 9.18 9.1z", ViewBox = new Rectangle(-4, -4, 32, 32), AllowSmoothing = true };
		#endregion
	}	
