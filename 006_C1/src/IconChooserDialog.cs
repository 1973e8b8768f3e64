using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon.Localization;

/// <summary>
/// Modal dialog that makes or edits one icon of an icon set; on OK, <see cref="Icon"/> is the
/// chosen icon.
/// </summary>
internal class IconChooserDialog : Form
{
	readonly IconHostControl _host;

	/// <param name="ownerForm">The form the chooser was opened from (the icon set editor).</param>
	/// <param name="icons">The entries of the icon set being edited.</param>
	/// <param name="size">The size of the icon; empty for a custom size chosen in the dialog.</param>
	/// <param name="icon">The icon to edit (a copy), or null for a new one.</param>
	/// <param name="serviceProvider">The design services for the icon's property grid.</param>
	internal IconChooserDialog(Form ownerForm, IEnumerable<IconEntry> icons, Size size, C1Icon icon, IServiceProvider serviceProvider)
	{
		OwnerForm = ownerForm;
		Text = DesignStrings.MiscStrings.ChangeImage;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;

		_host = new IconHostControl(icons, size, icon, serviceProvider) { Dock = DockStyle.Fill };

		var ok = new Button { Text = DesignStrings.MiscStrings.Ok, DialogResult = DialogResult.OK };
		var cancel = new Button { Text = DesignStrings.MiscStrings.Cancel, DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		AcceptButton = ok;
		CancelButton = cancel;

		Controls.Add(_host);
		Controls.Add(buttons);
		ClientSize = new Size(300, 820);
	}

	/// <summary>
	/// The form the chooser was opened from.
	/// </summary>
	internal Form OwnerForm { get; }

	/// <summary>
	/// The chosen icon (null: none).
	/// </summary>
	internal new C1Icon Icon => _host.Icon;
}
