using System;
using C1.Framework;

/// <summary>
/// The owner of an icon gallery: keeps the icon picked in it and tells of the pick.
/// </summary>
internal class GalleryHost
{
	/// <summary>The icon picked last (a copy of the gallery's icon), or null.</summary>
	internal C1Icon SelectedIcon { get; private set; }

	/// <summary>Raised when an icon is picked.</summary>
	internal event EventHandler SelectedIconChanged;

	internal void SelectIcon(C1Icon icon)
	{
		SelectedIcon = icon;
		SelectedIconChanged?.Invoke(this, EventArgs.Empty);
	}
}
