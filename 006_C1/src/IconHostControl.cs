using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C1.Framework;

/// <summary>
/// The view of the icon chooser: the preset size choice (for a custom icon only) above the preview
/// panel that makes and edits the icon.
/// </summary>
internal class IconHostControl : XView
{
	/// <summary>
	/// The size that a new icon gets.
	/// </summary>
	internal Size imageSize;

	readonly IconPreviewPanel _preview;
	readonly PresetSizePanel _sizePanel;
	readonly string _iconType;

	internal IconHostControl(IEnumerable<IconEntry> icons, Size size, C1Icon icon, IServiceProvider serviceProvider)
	{
		BackColor = Color.White;
		var root = new ColumnPanel();
		if (size.IsEmpty)
		{
			// A custom icon: its size is chosen here, first the smallest preset size the set lacks
			// (32 when it has them all).
			_sizePanel = new PresetSizePanel();
			_sizePanel.SelectedSize = new[] { 16, 20, 32 }.FirstOrDefault(x => !icons.Any(y => y.Icon.Size == new Size(x, x)));
			_sizePanel.SizeChanged += SizePanel_SizeChanged;
			root.Children.Add(_sizePanel);
			size = new Size(_sizePanel.SelectedSize, _sizePanel.SelectedSize);
		}
		imageSize = size;
		// A new icon is of the kind of the icon edited, a bitmap icon when there is none.
		_iconType = icon != null ? icon.GetType().Name : nameof(C1BitmapIcon);

		_preview = new IconPreviewPanel(serviceProvider);
		_preview.ShowNewIcon(SizeText, _iconType);
		_preview.ApplyIcon(icon);
		root.Children.Add(_preview);
		Element = root;
	}

	/// <summary>
	/// The icon shown in the preview (null: none).
	/// </summary>
	internal C1Icon Icon => _preview.Icon;

	string SizeText => $"{imageSize.Height} x {imageSize.Width} px";

	/// <summary>
	/// A new preset size goes to the icons made from now on and to the icon shown.
	/// </summary>
	void SizePanel_SizeChanged(object sender, EventArgs e)
	{
		imageSize = new Size(_sizePanel.SelectedSize, _sizePanel.SelectedSize);
		_preview.ShowNewIcon(SizeText, _iconType);
		if (_preview.Icon != null)
		{
			_preview.Icon.Size = imageSize;
			_preview.ApplyIcon(_preview.Icon);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			_preview.Dispose();
			_sizePanel?.Dispose();
		}
		base.Dispose(disposing);
	}
}
