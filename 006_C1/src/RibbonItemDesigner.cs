using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using C1.Framework;
using C1.Util.Design.Floaties;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;

#region RibbonItemDesigner

/// <summary>
/// Designer class for most RibbonItems.
/// </summary>
internal class RibbonItemDesigner : RibbonFloatieActions
{
	#region fields

	protected RibbonItem Item;
	protected RibbonItem ProxyItem;
	protected ToolStripButton AddToQatButton;
	protected ToolStripButton RemoveFromQatButton;
	protected ToolStripButton AddToHotItemsButton;
	protected ToolStripButton RemoveFromHotItemsButton;
	#endregion	// fields

	#region constructors

	/// <summary>
	/// Creates a RibbonItemDesigner instance for the specified Item.
	/// </summary>
	/// <param name="ribbonItem"></param>
	internal RibbonItemDesigner(RibbonItem ribbonItem)
	{
		Item = ribbonItem;
		// List items are left as they are; every other item is made hit-testable so the design
		// surface can find it under the cursor.
		if(!(Item is RibbonListItem))
			Item.XRibbonElement.HitTestable = true;
	}

	#endregion	// constructors

	#region properties

	/// <summary>
	/// Returns the ribbon item.
	/// </summary>
	internal override Element Element { get { return Item.XRibbonElement; } }

	/// <summary>
	/// Returns the <see cref="RibbonItem"/> bound up with this <see cref="RibbonItemDesigner"/>.
	/// This is the item resolved by the design helper if there is one,
	/// otherwise the item that this object represents.
	/// </summary>
	internal RibbonItem ActiveItem
	{
		get
		{
			// The proxy resolved in Attach takes priority, so edits, save and delete go to that
			// item rather than to Item.
			if(ProxyItem != null)
				return ProxyItem;
			else
				return Item;
		}
	}

	#endregion	// properties

	#region methods

	/// <summary>
	/// Returns true if the item has an owner, the cursor is over it
	/// and the item can be modified.
	/// </summary>
	/// <returns></returns>
	internal override bool IsInsideOwner()
	{
		bool b = (
			(((IRibbonItem)Item).Owner != null)  
			&&(behavior.IsCursorOverElement(Item.XRibbonElement))
			&&behavior.ContainsItem(Item) &&
			!behavior.IsCursorOverAnyGlyph());
		return b;
	}

	internal override void Attach(RibbonDesignHelper helper)
	{
		base.Attach(helper);
		// Null when the helper resolves nothing or something that is not a RibbonItem, and
		// ActiveItem then falls back to Item.
		ProxyItem = helper.ResolveItem(Item) as RibbonItem;
	}

	/// <summary>
	/// Returns the screen position of the bottom left corner of the item.
	/// </summary>
	/// <returns></returns>
	internal override Point GetFloatiePosition()
	{
		// Bounds are in design view client coordinates, so the point is converted to screen
		// coordinates below.
		Rectangle _bounds = behavior.DesignView.GetBounds(Item.XRibbonElement);

		// get point in client coords at bottom left of item
		Point pt = new Point(_bounds.X, _bounds.Y + _bounds.Height);

		// calc screen pos
		return ((Control)behavior.DesignView).PointToScreen(pt);
	}

	/// <summary>
	/// Save the item to a file.
	/// </summary>
	/// <param name="doc"></param>
	protected override void WriteItemXml(XmlTextWriter doc)
	{
		// write element header
		C1.Framework.XmlUtil.Write(doc, "element", "Item", String.Empty);

		// write item
		ActiveItem.Save(doc);
	}

	/// <summary>
	/// Delete the <see cref="RibbonItem"/>.
	/// </summary>
	protected override void DeleteItem()
	{
		// get hold of the item itself
		RibbonItem item = ActiveItem;

		// get reference to RibbonItem container (RibbonTab, RibbonGroup)
		IRibbonItem parent = item.ItemOwner;
		// can't delete unless the item has an owner
		if(parent == null)
			return;

		// Item was already disposed
		if (item.IsDisposed)
			return;

		// On a status bar the item can sit in either pane; the left pane is searched first through
		// the Items list and the right pane second, and the property notified must match the pane
		// found.
		C1StatusBar bar = behavior.RibbonControl as C1StatusBar;
		int i = -1;
		PropertyDescriptor props;
		RibbonItemCollectionBase col = parent.GetItems(ItemListType.Items);
		if (bar != null)
		{
			i = col.IndexOfRef(item);
			if (i >= 0)
			{
				props = TypeDescriptor.GetProperties(parent).Find("LeftPaneItems", false);
			}
			else
			{
				col = parent.GetItems(ItemListType.RightPaneItems);
				props = TypeDescriptor.GetProperties(parent).Find("RightPaneItems", false);
				i = col.IndexOfRef(item);
			}
		}
		else
		{
			// Without a collection or an Items property the index stays -1 and nothing is removed,
			// though the selection is still cleared.
			props = TypeDescriptor.GetProperties(parent).Find("Items", false);
			if (col != null && props != null)
				i = col.IndexOfRef(item);
		}

		// get collection containing current item
		if (i >= 0)
		{
			// The removal, notification, design surface cleanup and dispose form one undo unit; it
			// is cancelled if the change is refused or any step throws.
			DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Delete);
			if (!behavior.NotifyChanging((Component)parent, props))
			{
				trans.Cancel();
				return;
			}
			try
			{

				col.RemoveAt(i);
				behavior.NotifyChanged((Component)parent, props);
				// Clear the design surface collections before disposing, while the item is still
				// intact.
				item.ClearCollectionsOnDesignSurface((IRibbonClientDesigner)behavior.RibbonHost);
                item.Dispose();
                trans.Commit();
			}
			catch
			{
                trans.Cancel();
			}			
		}
		// clear the selection
		behavior.ClearSelection();
	}

	/// <summary>
	/// The tab will be inserted before the tab of the current item.
	/// </summary>
	/// <param name="info"></param>
	/// <returns><see cref="RibbonTab"/>/</returns>
	protected override RibbonTab CreateTab(XmlNode info)
	{
		MellaRa ribbon = behavior.DesignView as MellaRa;
		if (ribbon == null)
			return null;

		DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Paste);
		RibbonTab newTab = base.CreateTab(info);

		RibbonTabCollection col = ribbon.Tabs;

		// The new tab goes before the current item's tab, or at the end when the item has no tab.
		int newIndex = (this.Item.TabDirect != null) ? col.IndexOf(this.Item.TabDirect) : col.Count;

		if (!behavior.NotifyChangingByName("Tabs"))
		{
			// The tab was never added to the collection, so it is disposed here when the change is
			// refused.
			newTab.Dispose();
			trans.Cancel();
			return null;
		}

		col.Insert(newIndex, newTab);
		behavior.NotifyChangedByName("Tabs");

		// using Load so that design not simulated
		newTab.Load(info, behavior.RibbonControl);
		trans.Commit();
		// The new tab is selected after the commit.
		ribbon.SelectedTab = newTab;
		behavior.ClearSelection();
		return newTab;
	}

	protected override RibbonGroup CreateGroup(XmlNode info)
	{
		RibbonTab parent = Item.TabDirect;
		if (parent == null)
			return null;

		DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Paste);
		RibbonGroup group = base.CreateGroup(info);

		RibbonGroupCollection col = parent.Groups;
		PropertyDescriptor props = TypeDescriptor.GetProperties(parent).Find("Groups", false);
		if(!behavior.NotifyChanging(parent, props))
		{
			group.Dispose();
			trans.Cancel();
			return null;
		}
		// Inserted before the current item's group; if the item has no direct group, IndexOf
		// decides the position.
		col.Insert(col.IndexOf(Item.GroupDirect), group);
		behavior.NotifyChanged(parent, props);

		// Same order as for tabs: insert and notify first, then load the content.
		group.Load(info, behavior.RibbonControl);
		trans.Commit();
		behavior.ClearSelection();
		return group;
	}

	/// <summary>
	/// Load a RibbonItem into the current item, or into its owner before the current item.
	/// </summary>
	/// <param name="info"></param>
	/// <returns></returns>
	protected override RibbonItem CreateItem(XmlNode info)
	{
		RibbonItem item = base.CreateItem(info);
		RibbonItemCollectionBase col;
		// Containers that accept the pasted item receive it at the end; otherwise it goes into the
		// owner in front of the current item.
		if(Item.XRibbonElement.CanAcceptDrop(item.XRibbonElement))
		{
			//The item can be dropped onto the collection, so add it to the end
			RibbonItem operationTarget = ActiveItem;
			col = operationTarget.GetItems(ItemListType.Items);
			PropertyDescriptor propDesc = TypeDescriptor.GetProperties(operationTarget).Find("Items", false);
			if (col != null && propDesc != null)
			{
				DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Paste);
				if(!behavior.NotifyChanging(operationTarget, propDesc))
				{
					item.Dispose();
					trans.Cancel();
					return null;
				}
				col.Add(item);
				behavior.NotifyChanged(operationTarget, propDesc);
				item.Load(info, behavior.RibbonControl);
				// Raised after Load so handlers see the fully loaded item.
				behavior.RibbonControl.RaiseItemDeserialized(new ItemDeserializedEventArgs(item));
				trans.Commit();				
				behavior.ClearSelection();
				return item;
			}
		}
		else
		{
			//The item cannot be dropped onto the current item, so attempt
			//to add it to the owner at the position of the current item
			IRibbonItem temp = ((IRibbonItem)Item).Owner;
			// Same pane lookup as in DeleteItem: the left pane first, then the right pane.
			C1StatusBar bar = behavior.RibbonControl as C1StatusBar;
			int i = -1;
			PropertyDescriptor propDesc;
			col = temp.GetItems(ItemListType.Items);
			if (bar != null)
			{
				i = col.IndexOfRef(Item);
				if (i >= 0)
				{
					propDesc = TypeDescriptor.GetProperties(temp).Find("LeftPaneItems", false);
				}
				else
				{
					col = temp.GetItems(ItemListType.RightPaneItems);
					propDesc = TypeDescriptor.GetProperties(temp).Find("RightPaneItems", false);
					i = col.IndexOfRef(Item);
				}
			}
			else
			{
				// Outside a status bar the owner must be a RibbonItem that accepts the item, or a
				// RibbonGroup; any other owner drops the pasted item.
				if(temp is RibbonItem)
				{
					if(!((RibbonItem)temp).XRibbonElement.CanAcceptDrop(item.XRibbonElement))
					{
						item.Dispose();
						return null;
					}
				}
				else if(!(temp is RibbonGroup))
				{
					item.Dispose();
					return null;
				}
				propDesc = TypeDescriptor.GetProperties(temp).Find("Items", false);
				if (col != null && propDesc != null)
					i = col.IndexOfRef(Item);
			}

			// i >= 0 means the current item was found in the owner's list, and the new item takes
			// its place, pushing it one slot on.
			if(i >= 0)
			{
				DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Paste);
				if(!behavior.NotifyChanging((Component)temp, propDesc))
				{
					item.Dispose();
					trans.Cancel();
					return null;
				}
				col.Insert(i, item);
				behavior.NotifyChanged((Component)temp, propDesc);

				// using Load so that design not simulated
				item.Load(info, behavior.RibbonControl);
				behavior.RibbonControl.RaiseItemDeserialized(new ItemDeserializedEventArgs(item));
				trans.Commit();				
				behavior.ClearSelection();
				return item;
			}
		}

		// can't modify parent collections, or unknown parent type
		item.Dispose();
		return null;  
	}

	protected override void HandleFloatieShowing()
	{
		base.HandleFloatieShowing();

		// control QAT items if current document is MellaRa
		if (this.AddToQatButton != null)
			this.UpdateQatButtons();

		if (this.AddToHotItemsButton != null)
			this.UpdateHotItemButtons();
	}

	/// <summary>
	/// Sets visibility of QAT settings items.
	/// </summary>
	internal virtual void UpdateQatButtons()
	{
		MellaRa ribbon = behavior.DesignView as MellaRa;
		if (ribbon == null)
		{
			AddToQatButton.Visible = false;
			RemoveFromQatButton.Visible = false;
			return;
		}

		// The QAT check uses ActiveItem, while UpdateHotItemButtons checks Item.
		if (((RibbonItemCollectionBase)ribbon.Qat.Items).Contains(ActiveItem))
		{
			AddToQatButton.Visible = false;
			RemoveFromQatButton.Visible = true;
		}
		else
		{
			RemoveFromQatButton.Visible = false;
			AddToQatButton.Visible = true;
		}
	}

	/// <summary>
	/// Sets visibility of context menu items for adding an item to the
	/// Hot Item list or removing an item from the list.
	/// </summary>
	internal virtual void UpdateHotItemButtons()
	{
		MellaRa ribbon = behavior.DesignView as MellaRa;
		if (ribbon == null)
		{
			AddToHotItemsButton.Visible = false;
			RemoveFromHotItemsButton.Visible = false;
			return;
		}

		if (((RibbonItemCollectionBase)ribbon.Qat.MenuItems).Contains(this.Item))
		{
			AddToHotItemsButton.Visible = false;
			RemoveFromHotItemsButton.Visible = true;
		}
		else
		{
			RemoveFromHotItemsButton.Visible = false;
			AddToHotItemsButton.Visible = true;
		}
	}

	internal override void CreateFloatie()
	{
		popup = new PopupFloatie(this);
		popup.HelpVisibleChanged += new EventHandler(OnHelpVisibleChanged);

		// Items owned by the QAT get no standard menu, only the buttons added below.
		if(!(Item.ItemOwner is RibbonQat))
			BuildMenu(Item is RibbonControlHost);

		if (Item.XRibbonElement.SupportsImageProperty())
		{
			// add 'change image' option
			ToolStripButton image = new ToolStripButton();
			image.Image = ImageUtil.FloatieImage;
			image.Click += new EventHandler(OnAssignImages);
			image.ToolTipText = DesignStrings.MiscStrings.ChangeImage;
			popup.Items.Add(image);
		}

		//Don't add a text button if this item has no text property.
		if(!(Item is RibbonProgressBar) && !(Item is RibbonTrackBar))
		{
			// add 'text' option
			ToolStripButton text = new ToolStripButton();
			text.Image = ImageUtil.FloatieText;
			text.Click += new EventHandler(OnTextSettings);
			text.ToolTipText = DesignStrings.MiscStrings.TextSettings;
			popup.Items.Add(text);
		}

		// add 'misc' option
		ToolStripButton misc = new ToolStripButton();
		misc.Image = ImageUtil.FloatieMisc;
		misc.Click += new EventHandler(OnMiscSettings);
		misc.ToolTipText = DesignStrings.MiscStrings.MiscSettings;
		popup.Items.Add(misc);

		// ensure that the item can be added to the Qat
		if (Item.XRibbonElement.CanBeAddedToQat())
		{
			AddToQatButton = new ToolStripButton();
			AddToQatButton.Image = ImageUtil.AddToQat ;
			AddToQatButton.Click += new EventHandler(OnAddToQatClick);
			AddToQatButton.ToolTipText = DesignStrings.MiscStrings.AddToQuickAccessToolbar;
			popup.Items.Add(AddToQatButton);

			RemoveFromQatButton = new ToolStripButton();
			RemoveFromQatButton.Image = ImageUtil.RemoveFromQat; 
			RemoveFromQatButton.Click += new EventHandler(OnRemoveFromQatClick);
			RemoveFromQatButton.ToolTipText =DesignStrings.MiscStrings.RemoveFromQat;
			popup.Items.Add(RemoveFromQatButton);

			AddToHotItemsButton = new ToolStripButton();
			AddToHotItemsButton.Image = ImageUtil.AddToHotItems;
			AddToHotItemsButton.Click += new EventHandler(OnAtHotItemClicked);
			AddToHotItemsButton.ToolTipText = DesignStrings.MiscStrings.AddToHotItemList;
			popup.Items.Add(AddToHotItemsButton);

			RemoveFromHotItemsButton = new ToolStripButton();
			RemoveFromHotItemsButton.Image = ImageUtil.RemoveFromHotItems;
			RemoveFromHotItemsButton.Click += new EventHandler(OnInHotItemClicked);
			RemoveFromHotItemsButton.ToolTipText = DesignStrings.MiscStrings.RemoveFromHot;
			popup.Items.Add(RemoveFromHotItemsButton);
		}
	}

	/// <summary>
	/// Shows an item widget flotilla form event handler.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void OnAssignImages(object sender, EventArgs e)
	{
		ComponentImageFloatie imgForm = new ComponentImageFloatie(ActiveItem);
		behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, imgForm);
	}

	/// <summary>
	/// Shows an item widget flotilla form event handler.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void OnTextSettings(object sender, EventArgs e)
	{
		RibbonItem t = ActiveItem;
		// Editable-text items get the text settings form; all others get the plain text form.
		if(t is RibbonComboBox || t is RibbonDatePicker || t is RibbonNumericBox || t is RibbonTextBox || t is RibbonTimePicker)
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new TextSettingsFloatie(t));
		}
		else
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new TextFloatieForm(t));
		}
	}

	/// <summary>
	/// Shows an item widget flotilla form event handler.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void OnMiscSettings(object sender, EventArgs e)
	{
		RibbonItem t = ActiveItem;
		RibbonRadioButton radioButton = t as RibbonRadioButton;

		// RibbonRadioButton is tested before RibbonToggleButton, so a type matching both gets the
		// radio button form.
		if(radioButton != null)
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new RadioButtonFloatieForm(radioButton));
		}
		else if(t is RibbonToggleButton)
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ToggleButtonFloatieForm((RibbonToggleButton)t));
		}
		else if(t is RibbonComboBox|| t is RibbonTextBox)
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ComboTextFloatie(t));
		}
		else if(t is RibbonProgressBar)
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ProgressBarFloatie((RibbonProgressBar)t));
		}
		else if(t is RibbonTrackBar)
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new TrackBarFloatie((RibbonTrackBar)t));
		}
		else
		{
			behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ComponentFloatie(t));
		}
	}

	/// <summary>
	///  Adds the current item to the RibbonQat
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void OnAddToQatClick(object sender, EventArgs e)
	{
		MellaRa ribbon = behavior.DesignView as MellaRa;
		if (ribbon != null)
		{
			DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.AddToQuickAccessToolbar);
			((RibbonItemCollectionBase)ribbon.Qat.Items).Add(ActiveItem);
			trans.Commit();
			UpdateQatButtons();
		}
	}

	/// <summary>
	/// Removes selected item from RibbonQat 
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void OnRemoveFromQatClick(object sender, EventArgs e)
	{
		MellaRa ribbon = behavior.DesignView as MellaRa;

		if (ribbon == null)
			return;

		RibbonQatItemCollection items = ribbon.Qat.Items;
		int i = ((RibbonItemCollectionBase)items).IndexOf(ActiveItem);
		RibbonItem removed = null;
		if (i >= 0)
		{
			DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.RemoveFromQat);
			removed = items[i];
            // ReplaceItem and Detach run before the entry leaves the collection, and it is
            // disposed last.
            behavior.ReplaceItem(removed);
            removed.Detach();
            items.RemoveAt(i);
            removed.Dispose();
			trans.Commit();
		}

		// in case item has been removed 
		if (!object.ReferenceEquals(removed, this.Item))
			UpdateQatButtons();
	}

	/// <summary>
	/// Adds the ribbon item to the hot item list.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void OnAtHotItemClicked(object sender, EventArgs e)
	{
		MellaRa ribbon = behavior.DesignView as MellaRa;
		if (ribbon != null)
		{
			DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.AddToHotItemList);
			((RibbonItemCollectionBase)ribbon.Qat.MenuItems).Add(ActiveItem);
			trans.Commit();
			UpdateHotItemButtons();
		}
	}

	/// <summary>
	/// Removes the ribbon item from the hot item list.  Nothing happens if the item is not part of the hot item list.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void OnInHotItemClicked(object sender, EventArgs e)
	{
		MellaRa ribbon = behavior.DesignView as MellaRa;

		if (ribbon == null)
			return;

		RibbonQatItemCollection items = ribbon.Qat.MenuItems;
		int i = ((RibbonItemCollectionBase)items).IndexOf(this.ActiveItem);
		if(i >= 0)
		{
			DesignerTransaction trans = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.RemoveFromHot);
			RibbonItem removed = items[i];
			// Detached before removal and disposed after, matching the QAT removal order.
			removed.Detach();
			items.RemoveAt(i);
			removed.Dispose();
			trans.Commit();
		}
		// Called even when nothing was removed, so the buttons follow the list.
		UpdateHotItemButtons();
	}

	#endregion	// methods
}

#endregion
