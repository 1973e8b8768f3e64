using C1.Framework;

/// <summary>
/// An icon of the icon gallery: a cell that shows one icon and can be clicked.
/// </summary>
internal class GalleryItem2 : IconElement
{
	internal GalleryItem2(C1Icon icon)
	{
		Icon = icon;
		HitTestable = true;
	}
}
