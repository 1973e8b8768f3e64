/*
 * Builds the gallery's items by asking the subclass for icons at 16, 20 and 32 pixels, wrapping
 * each in a 38 by 38 item wired to the base click handler, and handing them all to the panel.
 */
using System.Collections.Generic;
using System.Linq;
using C1.Framework;

internal abstract class IconGallery : GalleryBase
{
	internal IconGallery(GalleryHost owner)
		: base(owner)
	{
	}

	protected override void Initialize()
	{
		var gridSize = new System.Drawing.Size() { Height = 38, Width = 38 };
		var sizes = new List<int> { 16, 20, 32 }.Select(x => new System.Drawing.Size() { Height = x, Width = x }).ToList();
		List<GalleryItem2> destIcons = new List<GalleryItem2>();
		sizes.ForEach(x =>
		{
			var items = this.LoadIcons(x).Select(y => new GalleryItem2(y));
			destIcons.AddRange(items);
		});
		destIcons.ToList().ForEach(x =>
		{
			x.Size = gridSize;
			x.Click += OnItemClick;
		});
		Panel.SetItems(destIcons.ToArray());
	}

	protected abstract List<C1Icon> LoadIcons(System.Drawing.Size size);
}
