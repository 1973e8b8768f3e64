/*
 * Shows an editable set of icons in a framed white view whose content element is an
 * IconItemsPanel. The constructor copies each icon of the given set and fills in a missing Source
 * for bitmap icons that name an image list. Each copy is wrapped in an IconEntry inside a binding
 * list. After that, any change to that list raises IconsChanged and reloads the whole panel from
 * it, so edits go through Icons rather than the panel. Two static properties build standalone path
 * icons from fixed path data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using C1.Win.Ribbon;

internal class IconSetView : XView
{
	private readonly IconItemsPanel _itemsPanel;
	private readonly BindingList<IconEntry> _iconsCollection = new BindingList<IconEntry>();

	internal IconSetView(IconSet iconSet, IServiceProvider provider)
	{
		this.ServiceProvider = provider;

		BackColor = System.Drawing.Color.White;
		AutoSizeElement = AutoSizeElement.Element;
		BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

		// All later work is done on the icon returned by IconHelper.CloneIcon, not on the icon
		// taken from the set.
		foreach (C1Icon icon in iconSet)
		{
			// make copy of icon
			C1Icon newIcon = IconHelper.CloneIcon(icon);

			PreparePresetImageListIcon(newIcon);

			this._iconsCollection.Add(new IconEntry(newIcon));
		}
		// The handler is attached only after the initial fill. Before the next line runs,
		// _itemsPanel is still null, so an earlier subscription would make each Add call the
		// handler and reach LoadIcons on a null panel.
		this._iconsCollection.ListChanged += this.Icons_ListChanged;

		_itemsPanel = new IconItemsPanel(this);
		_itemsPanel.LoadIcons(this._iconsCollection);
		Element = _itemsPanel;
	}

	/// <summary>
	/// Dispatches on the runtime type. A bitmap icon goes to the overload below, and a composite
	/// recurses into each child, so nested composites are handled at any depth. Any other icon kind
	/// is left unchanged.
	/// </summary>
	private static void PreparePresetImageListIcon(C1Icon icon)
	{
		C1BitmapIcon namingIcon = icon as C1BitmapIcon;
		C1CompositeIcon namingC1CompositeIcon;

		if (namingIcon != null)
		{
			PreparePresetImageListIcon(namingIcon);
			return;
		}
		
		namingC1CompositeIcon = icon as C1CompositeIcon;
		if (namingC1CompositeIcon != null)
		{
			foreach (C1Icon iconN in namingC1CompositeIcon.Icons)
			{
				PreparePresetImageListIcon(iconN);
			}
			return;
		}
	}

	/// <summary>
	/// Acts only when an image list is named, Source is still null and Key is set. The list's
	/// string form picks the lookup, and a name that matches no case leaves Source null. Preset
	/// lists pass the icon's width as the size.
	/// </summary>
	private static void PreparePresetImageListIcon(C1BitmapIcon icon)
	{
		if (icon.ImageList != null && icon.Source == null)
		{
			if (icon.ImageList.ToString().Length > 0)
			{
				if (icon.Key != null)
				{
					switch (icon.ImageList.ToString())
					{
						case "DefaultImage":
							icon.Source = C1.Win.Ribbon.ImageUtil.DefaultImage;
							break;
						case "DefaultLargeImage":
							icon.Source = C1.Win.Ribbon.ImageUtil.DefaultLargeImage;
							break;
						case "Preset_SmallImages":
						case "Preset_MediumImages":
						case "Preset_LargeImages":
							icon.Source = C1.Win.Ribbon.PresetImageManager.GetImage(icon.Size.Width, icon.Key, icon.ImageIndex, false);
							break;
					}
				}
			}
		}
	}

	#region Properties
	internal IServiceProvider ServiceProvider { get; private set; }
	
	internal BindingList<IconEntry> Icons
	{
		get { return this._iconsCollection; }
	}
	#endregion

	public event EventHandler IconsChanged;

	#region Private methods
	/// <summary>
	/// Subscribers are told before the panel reloads the entire list, for any add, remove, reset or
	/// item change.
	/// </summary>
	private void Icons_ListChanged(object sender, ListChangedEventArgs e)
	{
		if (this.IconsChanged != null)
		{
			IconsChanged(this, EventArgs.Empty);
		}
		_itemsPanel.LoadIcons(this._iconsCollection);
	}
	#endregion

	/// <summary>
	/// Builds a new instance on every read, so a caller may change it without affecting later
	/// reads.
	/// </summary>
	internal static C1PathIcon NoneIcon
	{
		get
		{
			var icon = new C1PathIcon("None");
			icon.Data = "M12 11.293l10.293-10.293.707.707-10.293 10.293 10.293 10.293-.707.707-10.293-10.293-10.293 10.293-.707-.707 10.293-10.293-10.293-10.293.707-.707 10.293 10.293z";
			icon.ViewBox = new Rectangle(0,0,24,24);
			icon.Color = Color.FromArgb(133, 145, 162);
			icon.Size = new Size(90, 90);
			return icon;
		}
	}

	/// <summary>
	/// Also a new instance per read. Unlike NoneIcon, it leaves Color and Size at their defaults
	/// and turns smoothing on.
	/// </summary>
	internal static C1PathIcon ResetIcon
	{
		get
		{
			var icon = new C1PathIcon("Reset");

			icon.Data = "M23 12c0 1.042-.154 2.045-.425 3h-2.101c.335-.94.526-1.947.526-3 0-4.962-4.037-9-9-9-1.706 0-3.296.484-4.654 1.314l1.857 2.686h-6.994l2.152-7 1.85 2.673c1.683-1.049 3.658-1.673 5.789-1.673 6.074 0 11 4.925 11 11zm-6.354 7.692c-1.357.826-2.944 1.308-4.646 1.308-4.963 0-9-4.038-9-9 0-1.053.191-2.06.525-3h-2.1c-.271.955-.425 1.958-.425 3 0 6.075 4.925 11 11 11 2.127 0 4.099-.621 5.78-1.667l1.853 2.667 2.152-6.989h-6.994l1.855 2.681zm-.646-5.108l-2.592-2.594 2.592-2.587-1.416-1.403-2.591 2.589-2.588-2.589-1.405 1.405 2.593 2.598-2.593 2.592 1.405 1.405 2.601-2.596 2.591 2.596 1.403-1.416z";
			icon.ViewBox = new Rectangle(0, 0, 24, 24);
			icon.AllowSmoothing = true;
			return icon;
		}
	}
}
