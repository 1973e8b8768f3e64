/*
 * Shows a scrollable set of gallery items and narrows which are visible by icon width and an
 * optional key filter. A subclass fills the panel from Initialize, which the constructor calls.
 * SetWidth, SetKeyFilter and the ImageSize setter each store their value, then recompute
 * visibility and rebuild the panel. Clicking an item hands a clone of its icon to the host.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C1.Win.Ribbon;

internal abstract class GalleryBase : IDisposable
{
	int width;
	readonly GalleryHost host;
	Size imageSize = RibbonConst.Ribbon_SmallImageSize;
	IEnumerable<string> keyFilter = new List<string>();

	readonly ItemPanel panel = new ItemPanel();

	internal GalleryBase(GalleryHost owner)
	{
		host = owner;
		Initialize();
	}

	public void Dispose()
	{
		var children = Panel.Items;
		if (children != null)
		{
			foreach (var item in children)
				item.Dispose();
		}

		Panel.Style?.Dispose();
	}
	protected GalleryHost Host
	{
		get { return host; }
	}

	public ItemPanel Panel
	{
		get { return panel; }
	}

	protected virtual void Initialize()
	{
	}

	internal IEnumerable<string> GetVisibleKeys()
	{
		return Panel.Items.Where(x => x.Visible).Select(x => x.Icon.Key);
	}

	protected void OnItemClick(object sender, EventArgs e)
	{
		var icon = sender as GalleryItem2;
		if (icon != null)
		{
			Host.SelectIcon(IconHelper.CloneIcon(icon.Icon));
		}
	}

	internal void SetKeyFilter(IEnumerable<string> iconKeys)
	{
		keyFilter = iconKeys;
		ShowIcons();
	}

	internal void SetWidth(int iconWidth)
	{
		width = iconWidth;
		ShowIcons();
	}

	void ShowIcons()
	{
		if (Panel.Items == null)
			return;
		var toVisible = Panel.Items.Where(x => x.Icon.Size.Width == IconWidth).ToList();

		// An empty filter keeps every item of the matching width; a non-empty one also requires
		// the item's key to be in the filter.
		if (keyFilter.Count() > 0)
			toVisible = toVisible.Where(x => keyFilter.Contains(x.Icon.Key)).ToList();

		foreach (var item in Panel.Items)
			item.Visible = toVisible.Contains(item);
		Panel.Rebuild();
	}

	int IconWidth
	{
		get
		{
			// A width of zero means none has been set, so the image height is used instead.
			if (width != 0)
				return width;
			return ImageSize.Height;
		}
	}

	internal Size ImageSize
	{
		get { return imageSize; }
		set
		{
			if (imageSize != value)
			{
				imageSize = value;
				SetWidth(value.Width);
			}
		}
	}
}
