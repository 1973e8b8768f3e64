/*
 * Provides a floatie for a group button shown in the Quick Access Toolbar. Its buttons add the
 * button's group to, or remove it from, either the toolbar's Items list or its MenuItems list. The
 * constructor takes the group from the owner's InnerGroup, and every handler looks up that group
 * object. Each handler changes one list, then calls UpdateQatButtons or UpdateHotItemButtons.
 * These show exactly one button of each add/remove pair, depending on whether the list now
 * contains the group.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using C1.Util.Design;
using C1.Util.Design.Floaties;
using C1.Framework;


class QatGroupButtonFloatie : RibbonItemDesigner
{
    /// <summary>
    /// The group behind the owner button; the lists are searched for this object, not for the
    /// button itself.
    /// </summary>
    private RibbonGroup group;

    internal QatGroupButtonFloatie(RibbonQatGroupButton owner) : base(owner)
    {
        group = owner.InnerGroup;
    }

    internal override void UpdateQatButtons()
    {
        // The design view is cast through object to MellaRa to reach its toolbar; whether Items
        // contains the group decides which of the two buttons stays visible.
        if (((MellaRa)(object)behavior.DesignView).Qat.Items.Contains(group))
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

    internal override void UpdateHotItemButtons()
    {
        // Same pattern as UpdateQatButtons, checked against MenuItems instead of Items.
        if (((MellaRa)(object)behavior.DesignView).Qat.MenuItems.Contains(group))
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
        base.popup = new PopupFloatie(this);
        PopupFloatie floaties = (PopupFloatie)base.popup;
        floaties.HelpVisibleChanged += new System.EventHandler(base.OnHelpVisibleChanged);
        // The four buttons are assigned to base-class fields that the two Update methods toggle.
        AddToQatButton = new ToolStripButton();
        AddToQatButton.Image = ImageUtil.AddToQat;
        // Clicking the add-to-toolbar button runs this class's OnHelpVisibleChanged, which adds
        // the group. The popup's HelpVisibleChanged event above goes to the base handler instead.
        AddToQatButton.Click += new EventHandler(this.OnHelpVisibleChanged);
        AddToQatButton.ToolTipText = DesignStrings.MiscStrings.AddToQuickAccessToolbar;
        base.popup.Items.Add(AddToQatButton);
        RemoveFromQatButton = new ToolStripButton();
        RemoveFromQatButton.Image = ImageUtil.RemoveFromQat;
        RemoveFromQatButton.Click += new EventHandler(this.OnRemoveFromQat);
        RemoveFromQatButton.ToolTipText = DesignStrings.MiscStrings.RemoveFromQat;
        base.popup.Items.Add(RemoveFromQatButton);
        AddToHotItemsButton = new ToolStripButton();
        AddToHotItemsButton.Image = ImageUtil.AddToHotItems;
        AddToHotItemsButton.Click += new EventHandler(this.OnAddToHotItems);
        AddToHotItemsButton.ToolTipText = DesignStrings.MiscStrings.AddToHotItemList;
        base.popup.Items.Add(AddToHotItemsButton);
        RemoveFromHotItemsButton = new ToolStripButton();
        RemoveFromHotItemsButton.Image = ImageUtil.RemoveFromHotItems;
        RemoveFromHotItemsButton.Click += new EventHandler(this.OnRemoveFromHotItems);
        RemoveFromHotItemsButton.ToolTipText = DesignStrings.MiscStrings.RemoveFromHot;
        base.popup.Items.Add(RemoveFromHotItemsButton);
    }

    /// <summary>
    /// Hides the base handler with new; it appends the group to the toolbar's Items, then refreshes
    /// the add/remove pair.
    /// </summary>
    protected new void OnHelpVisibleChanged(object sender, System.EventArgs e)
    {
        ((MellaRa)(object)behavior.DesignView).Qat.Items.Add(this.group);
        UpdateQatButtons();
    }

    protected void OnRemoveFromQat(object sender, System.EventArgs e)
    {
        RibbonQatItemCollection qatItems = ((MellaRa)(object)behavior.DesignView).Qat.Items;
        // IndexOf returns -1 when the group is absent; in that case nothing is removed and gcItem
        // stays null.
        int index = qatItems.IndexOf(this.group);
        RibbonItem gcItem = null;
        if (index >= 0)
        {
            gcItem = qatItems[index];
            // The found item goes to ReplaceItem and is detached while still in the collection; it
            // is then removed by index and disposed last.
            behavior.ReplaceItem(gcItem);
            gcItem.Detach();
            qatItems.RemoveAt(index);
            gcItem.Dispose();
        }
        // The buttons are refreshed unless the removed item is this designer's own Item, which has
        // just been disposed. When nothing was removed, gcItem is null, which differs from a
        // non-null Item, so the buttons are refreshed.
        if (gcItem != this.Item)
        {
            this.UpdateQatButtons();
        }

    }

    private void OnAddToHotItems(object sender, System.EventArgs e)
    {
        ((MellaRa)(object)behavior.DesignView).Qat.MenuItems.Add(this.group);
        this.UpdateHotItemButtons();
    }

    private void OnRemoveFromHotItems(object sender, System.EventArgs e)
    {
        RibbonQatItemCollection qatItems = ((MellaRa)(object)behavior.DesignView).Qat.MenuItems;
        // Same lookup as OnRemoveFromQat, but on MenuItems and without ReplaceItem; the hot-item
        // buttons are refreshed in every case.
        int index = qatItems.IndexOf(this.group);
        if (index >= 0)
        {
            RibbonItem gcItem = qatItems[index];
            gcItem.Detach();
            qatItems.RemoveAt(index);
            gcItem.Dispose();
        }
        this.UpdateHotItemButtons();
    }

}
