/*
 * Base designer for a ribbon group; each concrete subclass decides only how a new item enters the
 * group. CreateFloatie builds a floating toolbar. Its actions drop-down creates each kind of
 * ribbon item. Its buttons open image, text and misc settings, toggle the launcher button, and put
 * the group on or off the quick access toolbar's Items and MenuItems lists. The add/remove pairs
 * are re-synced each time the floatie shows. Pasted XML becomes a tab, group or item placed
 * relative to this group, and deleting removes the group from its tab. Structural changes run in a
 * designer transaction that is committed on success and cancelled when the change notification
 * refuses them.
 */
using System;
using C1.Win.Ribbon;
using C1.Framework;
using System.Xml;
using C1.Win.Ribbon.Localization;
using C1.Util.Design.Floaties;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;

internal abstract class RibbonGroupDesignerBase : RibbonFloatieActions
{
    /// <summary>
    /// The group being designed, fixed by the constructor; every action works on it or on its tab.
    /// </summary>
    internal RibbonGroup group;

    /// <summary>
    /// Descriptor for the group's Items property, set in Attach and null before it; subclasses pass
    /// it to the change notifications when adding items.
    /// </summary>
    internal PropertyDescriptor itemsDescriptor;

    /// <summary>
    /// Paired buttons created in CreateFloatie; the Update methods keep exactly one of each pair
    /// visible, and they would throw if run before CreateFloatie.
    /// </summary>
    private ToolStripButton _addLauncher, _removeLauncher, _addQat, _remQat, _addMenu, _remMenu;

    /// <summary>
    /// Adds a freshly created item to the group with change notifications; returns false when the
    /// change is refused, and the caller then disposes the item and cancels its transaction.
    /// </summary>
    internal abstract bool AddItemToGroup(RibbonItem item);

    internal RibbonGroupDesignerBase(RibbonGroup c)
    {
        group = c;
    }

    internal override Element Element
    {
        get { return group.XRibbonGroup; }
    }

    /// <summary>
    /// Base behaviour runs first, then all three pairs are re-synced so the toolbar matches the
    /// group's state at the moment it is shown.
    /// </summary>
    protected override void HandleFloatieShowing()
    {
        base.HandleFloatieShowing();
        UpdateLauncher();
        UpdateQat();
        UpdateMenu();
    }

    private void UpdateLauncher()
    {
        // Remove shows when a launcher exists and Add when none does, so the two buttons are never
        // visible together.
        if (group.HasLauncherButton)
        {
            _addLauncher.Visible = false;
            _removeLauncher.Visible = true;
        }
        else
        {
            _removeLauncher.Visible = false;
            _addLauncher.Visible = true;
        }
    }

    private void UpdateQat()
    {
        // The toolbar's Items collection is searched for the group object itself.
        if (((MellaRa)behavior.DesignView).Qat.Items.Contains(group))
        {
            _addQat.Visible = false;
            _remQat.Visible = true;
        }
        else
        {
            _remQat.Visible = false;
            _addQat.Visible = true;
        }
    }

    private void UpdateMenu()
    {
        // Same toggle as UpdateQat but against MenuItems, a separate list, so the group can be in
        // Items, MenuItems, both or neither.
        if (((MellaRa)behavior.DesignView).Qat.MenuItems.Contains(group))
        {
            _addMenu.Visible = false;
            _remMenu.Visible = true;
        }
        else
        {
            _remMenu.Visible = false;
            _addMenu.Visible = true;
        }
    }

    protected override void WriteItemXml(XmlTextWriter xmlWriter)
    {
        // Copied data is an element entry naming Group, followed by the group's own saved state.
        XmlUtil.Write(xmlWriter, "element", "Group", string.Empty);
        group.Save(xmlWriter);
    }

    /// <summary>
    /// Pasting a tab while a group is selected puts the new tab in front of the group's tab, then
    /// selects the new tab.
    /// </summary>
    protected override RibbonTab CreateTab(XmlNode elementNode)
    {
        // The transaction opens before the base creates the tab, so creation, insertion and
        // loading form one undo step.
        DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Paste);
        RibbonTab tab = base.CreateTab(elementNode);

        MellaRa ribbon = (MellaRa)behavior.DesignView;
        RibbonTabCollection tabs = ribbon.Tabs;

        // Example: tabs A, B, C with the group on B gives index 1, so the result is A, new, B, C;
        // a group with no tab appends at the end.
        int index = (group.TabDirect != null) ? tabs.IndexOf(group.TabDirect) : tabs.Count;

        // On refusal the tab, not yet in any collection, is disposed, and null tells the caller
        // nothing was pasted.
        if (!behavior.NotifyChangingByName("Tabs"))
        {
            tab.Dispose();
            dt.Cancel();
            return null;
        }
        tabs.Insert(index, tab);
        behavior.NotifyChangedByName("Tabs");

        // Content is loaded only after the tab sits in the ribbon's tab collection and the change
        // has been announced.
        tab.Load(elementNode, behavior.RibbonControl);
        dt.Commit();

        // Selection changes come after Commit, outside the undo step.
        ribbon.SelectedTab = tab;
        behavior.ClearSelection();

        return tab;
    }

    /// <summary>
    /// A pasted group goes just before this group in the same tab; when this group has no tab,
    /// nothing is created and null is returned.
    /// </summary>
    protected override RibbonGroup CreateGroup(XmlNode elementNode)
    {
        RibbonTab tab = group.TabDirect;

        if (tab == null)
            return null;

        DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Paste);
        RibbonGroup newGroup = base.CreateGroup(elementNode);

        RibbonGroupCollection groups = tab.Groups;
        PropertyDescriptor groupsPd = TypeDescriptor.GetProperties(tab)["Groups"];
        if (!behavior.NotifyChanging(tab, groupsPd))
        {
            newGroup.Dispose();
            dt.Cancel();
            return null;
        }
        // Example: groups G0, G1, G2 with this group G1 gives index 1, so the result is G0, new,
        // G1, G2.
        groups.Insert(groups.IndexOf(group), newGroup);
        behavior.NotifyChanged(tab, groupsPd);
        newGroup.Load(elementNode, behavior.RibbonControl);
        dt.Commit();

        behavior.ClearSelection();

        return newGroup;
    }

    /// <summary>
    /// Pasted items always go to the end of this group's Items, added directly rather than through
    /// AddItemToGroup.
    /// </summary>
    protected override RibbonItem CreateItem(XmlNode elementNode)
    {
        // Looked up here instead of using itemsDescriptor, so this path does not depend on Attach
        // having run.
        PropertyDescriptor itemsPd = TypeDescriptor.GetProperties(group)["Items"];

        DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Paste);
        RibbonItem item = base.CreateItem(elementNode);

        // On refusal the created item is disposed and the paste yields null.
        if (!behavior.NotifyChanging(group, itemsPd))
        {
            item.Dispose();
            dt.Cancel();
            return null;
        }
        group.Items.Add(item);
        behavior.NotifyChanged(group, itemsPd);
        item.Load(elementNode, behavior.RibbonControl);
        // The deserialized event fires after Load, so listeners see the fully loaded item, still
        // inside the transaction.
        behavior.RibbonControl.RaiseItemDeserialized(new ItemDeserializedEventArgs(item));

        dt.Commit();

        behavior.ClearSelection();
        return item;
    }

    protected override void DeleteItem()
    {
        // Clearing the designer selection first means the group is no longer selected while it is
        // removed and disposed.
        behavior.SelectionService.SetSelectedComponents(new IComponent[0], SelectionTypes.Replace);

        RibbonTab tab = group.TabDirect;

        // A group that belongs to no tab is simply disposed, with no transaction or notification.
        if (tab == null)
        {
            group.Dispose();
            return;
        }

        PropertyDescriptor groupsPd = TypeDescriptor.GetProperties(tab)["Groups"];

        DesignerTransaction dt2 = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.Delete);
        // If the tab refuses the change, the group stays where it is.
        if (!behavior.NotifyChanging(tab, groupsPd))
        {
            dt2.Cancel();
            return;
        }

        // Any exception during removal cancels the transaction and is swallowed; the selection is
        // cleared in both outcomes.
        try
        {
            // The group leaves the tab before its items are cleared and it is disposed, so the tab
            // is never left holding a disposed group.
            tab.Groups.RemoveRef(group);
            behavior.NotifyChanged(tab, groupsPd);
            behavior.ClearGroupItems(group);
            group.Dispose();
            dt2.Commit();
        }
        catch
        {
            dt2.Cancel();
        }

        behavior.ClearSelection();
    }

    /// <summary>
    /// Same popup and help wiring as other floaties, then a separator and one drop-down entry for
    /// each item type that can be added.
    /// </summary>
    internal override void CreateFloatie()
    {
        popup = new PopupFloatie(this);
        popup.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);

        BuildMenu(false);
        actionsButton.DropDown.Items.Add(new ToolStripSeparator());

        ToolStripMenuItem btnPublic = new ToolStripMenuItem();
        btnPublic.Image = ImageUtil.RibbonButton;
        btnPublic.Click += onAddButton;
        btnPublic.Text = DesignStrings.MiscStrings.AddButton;
        actionsButton.DropDown.Items.Add(btnPublic);

        ToolStripMenuItem chkPublic = new ToolStripMenuItem();
        chkPublic.Image = ImageUtil.RibbonCheckBox;
        chkPublic.Click += onAddCheckBox;
        chkPublic.Text = DesignStrings.MiscStrings.AddCheckBox;
        actionsButton.DropDown.Items.Add(chkPublic);

        ToolStripMenuItem radioPublic = new ToolStripMenuItem();
        radioPublic.Image = ImageUtil.RibbonRadioButton;
        radioPublic.Click += onAddRadioButton;
        radioPublic.Text = DesignStrings.MiscStrings.AddRadioButton;
        actionsButton.DropDown.Items.Add(radioPublic);

        ToolStripMenuItem colorPublic = new ToolStripMenuItem();
        colorPublic.Image = ImageUtil.RibbonColorPicker;
        colorPublic.Click += onAddColorPicker;
        colorPublic.Text = DesignStrings.MiscStrings.AddColorPicker;
        actionsButton.DropDown.Items.Add(colorPublic);

        ToolStripMenuItem comboPublic = new ToolStripMenuItem();
        comboPublic.Image = ImageUtil.RibbonComboBox;
        comboPublic.Click += onAddComboBox;
        comboPublic.Text = DesignStrings.MiscStrings.AddComboBox;
        actionsButton.DropDown.Items.Add(comboPublic);

        ToolStripMenuItem datePublic = new ToolStripMenuItem();
        datePublic.Image = ImageUtil.RibbonDatePicker;
        datePublic.Click += onAddDatePicker;
        datePublic.Text = DesignStrings.MiscStrings.AddDatePicker;
        actionsButton.DropDown.Items.Add(datePublic);

        ToolStripMenuItem fontPublic = new ToolStripMenuItem();
        // The font combo box entry reuses the combo box image.
        fontPublic.Image = ImageUtil.RibbonComboBox;
        fontPublic.Click += onAddFontComboBox;
        fontPublic.Text = DesignStrings.MiscStrings.AddFontComboBox;
        actionsButton.DropDown.Items.Add(fontPublic);

        ToolStripMenuItem galleryPublic = new ToolStripMenuItem();
        galleryPublic.Image = ImageUtil.RibbonGallery;
        galleryPublic.Click += onAddGallery;
        galleryPublic.Text = DesignStrings.MiscStrings.AddGallery;
        actionsButton.DropDown.Items.Add(galleryPublic);

        ToolStripMenuItem labelPublic = new ToolStripMenuItem();
        labelPublic.Image = ImageUtil.RibbonLabel;
        labelPublic.Click += onAddLabel;
        labelPublic.Text = DesignStrings.MiscStrings.AddLabel;
        actionsButton.DropDown.Items.Add(labelPublic);

        ToolStripMenuItem numberPublic = new ToolStripMenuItem();
        numberPublic.Image = ImageUtil.RibbonMenu;
        // This entry creates a RibbonMenu.
        numberPublic.Click += onAddMenu;
        numberPublic.Text = DesignStrings.MiscStrings.AddMenu;
        actionsButton.DropDown.Items.Add(numberPublic);

        ToolStripMenuItem numericPublic = new ToolStripMenuItem();
        numericPublic.Image = ImageUtil.RibbonNumericBox;
        numericPublic.Click += onAddNumericBox;
        numericPublic.Text = DesignStrings.MiscStrings.AddNumericBox;
        actionsButton.DropDown.Items.Add(numericPublic);

        ToolStripMenuItem progressPublic = new ToolStripMenuItem();
        progressPublic.Image = ImageUtil.RibbonProgressBar;
        progressPublic.Click += onAddProgressBar;
        progressPublic.Text = DesignStrings.MiscStrings.AddProgressBar;
        actionsButton.DropDown.Items.Add(progressPublic);

        ToolStripMenuItem separatorPublic = new ToolStripMenuItem();
        separatorPublic.Image = ImageUtil.RibbonSeparator;
        separatorPublic.Click += onAddSeparator;
        separatorPublic.Text = DesignStrings.MiscStrings.AddSeparator;
        actionsButton.DropDown.Items.Add(separatorPublic);

        ToolStripMenuItem splitPublic = new ToolStripMenuItem();
        splitPublic.Image = ImageUtil.RibbonSplitButton;
        splitPublic.Click += onAddSplitButton;
        splitPublic.Text = DesignStrings.MiscStrings.AddSplitButton;
        actionsButton.DropDown.Items.Add(splitPublic);

        ToolStripMenuItem textPublic = new ToolStripMenuItem();
        textPublic.Image = ImageUtil.RibbonTextBox;
        textPublic.Click += onAddTextBox;
        textPublic.Text = DesignStrings.MiscStrings.AddTextBox;
        actionsButton.DropDown.Items.Add(textPublic);

        ToolStripMenuItem timePublic = new ToolStripMenuItem();
        timePublic.Image = ImageUtil.RibbonTimePicker;
        timePublic.Click += onAddTimePicker;
        timePublic.Text = DesignStrings.MiscStrings.AddTimePicker;
        actionsButton.DropDown.Items.Add(timePublic);

        ToolStripMenuItem togglePublic = new ToolStripMenuItem();
        togglePublic.Image = ImageUtil.RibbonToggleButton;
        togglePublic.Click += onAddToggleButton;
        togglePublic.Text = DesignStrings.MiscStrings.AddToggleButton;
        actionsButton.DropDown.Items.Add(togglePublic);

        // The toolbar entry goes through onAddToolBar, which also gives the new toolbar a first
        // button.
        ToolStripMenuItem toolbarPublic = new ToolStripMenuItem();
        toolbarPublic.Image = ImageUtil.RibbonToolBar;
        toolbarPublic.Click += onAddToolBar;
        toolbarPublic.Text = DesignStrings.MiscStrings.AddToolBar;
        actionsButton.DropDown.Items.Add(toolbarPublic);

        ToolStripMenuItem trackPublic = new ToolStripMenuItem();
        trackPublic.Image = ImageUtil.RibbonTrackBar;
        trackPublic.Click += onAddTrackBar;
        trackPublic.Text = DesignStrings.MiscStrings.AddTrackBar;
        actionsButton.DropDown.Items.Add(trackPublic);

        // The control host entry asks the user to pick a control type before anything is created.
        ToolStripMenuItem hostPublic = new ToolStripMenuItem();
        hostPublic.Image = ImageUtil.RibbonControlHost;
        hostPublic.Click += onAddControlHost;
        hostPublic.Text = DesignStrings.MiscStrings.AddControlHost;
        actionsButton.DropDown.Items.Add(hostPublic);

        // Settings buttons come first; the six buttons after them are stored in fields so their
        // visibility can be toggled later.
        ToolStripButton imageButton = new ToolStripButton();
        imageButton.Image = ImageUtil.FloatieImage;
        imageButton.Click += onShowImage;
        imageButton.ToolTipText = DesignStrings.MiscStrings.ChangeImage;
        popup.Items.Add(imageButton);

        ToolStripButton textButton = new ToolStripButton();
        textButton.Image = ImageUtil.FloatieText;
        textButton.Click += onShowText;
        textButton.ToolTipText = DesignStrings.MiscStrings.TextSettings;
        popup.Items.Add(textButton);

        ToolStripButton miscButton = new ToolStripButton();
        miscButton.Image = ImageUtil.FloatieMisc;
        miscButton.Click += onShowMisc;
        miscButton.ToolTipText = DesignStrings.MiscStrings.MiscSettings;
        popup.Items.Add(miscButton);

        // Both buttons of each pair are added here; UpdateLauncher, UpdateQat and UpdateMenu hide
        // one of each.
        _addLauncher = new ToolStripButton();
        _addLauncher.Image = ImageUtil.AddLauncher;
        _addLauncher.Click += onAddLauncherButton;
        _addLauncher.ToolTipText = DesignStrings.MiscStrings.AddLauncherButton;
        popup.Items.Add(_addLauncher);

        _removeLauncher = new ToolStripButton();
        _removeLauncher.Image = ImageUtil.RemoveLauncher;
        _removeLauncher.Click += onRemoveLauncherButton;
        _removeLauncher.ToolTipText = DesignStrings.MiscStrings.RemoveLauncherButton;
        popup.Items.Add(_removeLauncher);

        _addQat = new ToolStripButton();
        _addQat.Image = ImageUtil.AddToQat;
        _addQat.Click += onAddQat;
        _addQat.ToolTipText = DesignStrings.MiscStrings.AddToQuickAccessToolbar;
        popup.Items.Add(_addQat);

        _remQat = new ToolStripButton();
        _remQat.Image = ImageUtil.RemoveFromQat;
        _remQat.Click += onRemQat;
        _remQat.ToolTipText = DesignStrings.MiscStrings.RemoveFromQat;
        popup.Items.Add(_remQat);

        _addMenu = new ToolStripButton();
        _addMenu.Image = ImageUtil.AddToHotItems;
        _addMenu.Click += onAddToMenu;
        _addMenu.ToolTipText = DesignStrings.MiscStrings.AddToHotItemList;
        popup.Items.Add(_addMenu);

        _remMenu = new ToolStripButton();
        _remMenu.Image = ImageUtil.RemoveFromHotItems;
        _remMenu.Click += onRemoveMenu;
        _remMenu.ToolTipText = DesignStrings.MiscStrings.RemoveFromHot;
        popup.Items.Add(_remMenu);
    }

    internal override void Attach(RibbonDesignHelper helper)
    {
        base.Attach(helper);

        // Resolved only after the base Attach, so subclasses can rely on it from then on.
        itemsDescriptor = behavior.FindProperty(group, "Items");
    }

    /// <summary>
    /// Shared path for the add actions: the transaction is named after the action, then either
    /// committed with the selection cleared or cancelled with the unused item disposed.
    /// </summary>
    private void addItem(RibbonItem item, string name)
    {
        DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(name);

        if (AddItemToGroup(item))
        {
            dt.Commit();
            behavior.ClearSelection();
        }
        else
        {
            item.Dispose();
            dt.Cancel();
        }
    }

    private void onAddButton(object sender, EventArgs e)
    {
        addItem(new RibbonButton(), DesignStrings.MiscStrings.AddButton);
    }

    private void onAddCheckBox(object sender, EventArgs e)
    {
        addItem(new RibbonCheckBox(), DesignStrings.MiscStrings.AddCheckBox);
    }

    private void onAddRadioButton(object sender, EventArgs e)
    {
        addItem(new RibbonRadioButton(), DesignStrings.MiscStrings.AddRadioButton);
    }

    private void onAddColorPicker(object sender, EventArgs e)
    {
        addItem(new RibbonColorPicker(), DesignStrings.MiscStrings.AddColorPicker);
    }

    private void onAddComboBox(object sender, EventArgs e)
    {
        addItem(new RibbonComboBox(), DesignStrings.MiscStrings.AddComboBox);
    }

    private void onAddDatePicker(object sender, EventArgs e)
    {
        addItem(new RibbonDatePicker(), DesignStrings.MiscStrings.AddDatePicker);
    }

    private void onAddFontComboBox(object sender, EventArgs e)
    {
        addItem(new RibbonFontComboBox(), DesignStrings.MiscStrings.AddFontComboBox);
    }

    private void onAddGallery(object sender, EventArgs e)
    {
        addItem(new RibbonGallery(), DesignStrings.MiscStrings.AddGallery);
    }

    private void onAddLabel(object sender, EventArgs e)
    {
        addItem(new RibbonLabel(), DesignStrings.MiscStrings.AddLabel);
    }

    private void onAddMenu(object sender, EventArgs e)
    {
        addItem(new RibbonMenu(), DesignStrings.MiscStrings.AddMenu);
    }

    private void onAddNumericBox(object sender, EventArgs e)
    {
        addItem(new RibbonNumericBox(), DesignStrings.MiscStrings.AddNumericBox);
    }

    private void onAddProgressBar(object sender, EventArgs e)
    {
        addItem(new RibbonProgressBar(), DesignStrings.MiscStrings.AddProgressBar);
    }

    private void onAddSeparator(object sender, EventArgs e)
    {
        addItem(new RibbonSeparator(), DesignStrings.MiscStrings.AddSeparator);
    }

    private void onAddSplitButton(object sender, EventArgs e)
    {
        addItem(new RibbonSplitButton(), DesignStrings.MiscStrings.AddSplitButton);
    }

    private void onAddTextBox(object sender, EventArgs e)
    {
        addItem(new RibbonTextBox(), DesignStrings.MiscStrings.AddTextBox);
    }

    private void onAddTimePicker(object sender, EventArgs e)
    {
        addItem(new RibbonTimePicker(), DesignStrings.MiscStrings.AddTimePicker);
    }

    private void onAddToggleButton(object sender, EventArgs e)
    {
        addItem(new RibbonToggleButton(), DesignStrings.MiscStrings.AddToggleButton);
    }

    /// <summary>
    /// Unlike addItem, the transaction stays open after the toolbar is added so its first button
    /// joins the same undo step, and the selection is not cleared.
    /// </summary>
    private void onAddToolBar(object sender, EventArgs e)
    {
        DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.AddToolBar);
        RibbonToolBar item = new RibbonToolBar();
        if (!AddItemToGroup(item))
        {
            item.Dispose();
            dt.Cancel();
            return;
        }
        RibbonButton items = new RibbonButton();
        // The button is prepared against the toolbar's Items before it is added to them, as
        // AddItemToGroup does for the group.
        items.InitializeNew(item.Items);
        PropertyDescriptor pd = behavior.FindProperty(item, "Items");
        behavior.NotifyChanging(item, pd);
        item.Items.Add(items);
        behavior.NotifyChanged(item, pd);
        dt.Commit();
    }

    private void onAddTrackBar(object sender, EventArgs e)
    {
        addItem(new RibbonTrackBar(), DesignStrings.MiscStrings.AddTrackBar);
    }

    private void onAddControlHost(object sender, EventArgs e)
    {
        // The dialog decides the concrete item type; on OK its selected constructor is invoked
        // with no arguments, and any other result adds nothing.
        ControlHostPickerDialog form = new ControlHostPickerDialog(behavior.DesignerHost, true);
        RibbonItem item = null;
        if (form.ShowDialog() == DialogResult.OK)
            item = (RibbonItem)form.SelectedConstructor.Invoke(new object[0]);

        // The dialog is disposed before the item is added.
        form.Dispose();

        if (item != null)
            addItem(item, DesignStrings.MiscStrings.AddControlHost);
    }

    private void onShowText(object sender, EventArgs e)
    {
        // Each settings form is anchored to the clicked toolbar button and edits this group.
        behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new TextFloatieForm(group));
    }

    private void onShowImage(object sender, EventArgs e)
    {
        behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ComponentImageFloatie(group));
    }

    private void onShowMisc(object sender, EventArgs e)
    {
        behavior.RibbonHost.ShowFloatieForm(popup, sender as ToolStripItem, new ComponentFloatie(group));
    }

    private void onAddLauncherButton(object sender, EventArgs e)
    {
        PropertyDescriptor pd = behavior.FindProperty(group, "HasLauncherButton");
        // The value is set through the property descriptor, as a property grid edit would be; the
        // re-sync then swaps Add for Remove at once.
        pd.SetValue(group, true);
        UpdateLauncher();
    }

    private void onRemoveLauncherButton(object sender, EventArgs e)
    {
        PropertyDescriptor pd = behavior.FindProperty(group, "HasLauncherButton");
        // Same path as adding, with false, after which Add is shown again.
        pd.SetValue(group, false);
        UpdateLauncher();
    }

    private void onAddQat(object sender, EventArgs e)
    {
        // The group itself is appended to the toolbar's Items in its own transaction, then the
        // pair is re-synced so Remove shows.
        DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.AddToQuickAccessToolbar);
        ((MellaRa)behavior.DesignView).Qat.Items.Add(group);
        dt.Commit();
        UpdateQat();
    }

    private void onRemQat(object sender, EventArgs e)
    {
        RibbonQatItemCollection items = ((MellaRa)behavior.DesignView).Qat.Items;
        // A negative index means the group is not on the toolbar; then no transaction is opened
        // and only the re-sync runs.
        int index = items.IndexOf(group);
        if (index >= 0)
        {
            DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.RemoveFromQat);
            RibbonItem qatItem = items[index];
            // The entry at that index is detached, removed and disposed, in that order, inside one
            // transaction; for example, with Items holding x and the group, index 1 is handled.
            qatItem.Detach();
            items.RemoveAt(index);
            qatItem.Dispose();
            dt.Commit();
        }
        UpdateQat();
    }

    private void onAddToMenu(object sender, EventArgs e)
    {
        // Same as onAddQat, but the group goes into MenuItems.
        DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.AddToHotItemList);
        ((MellaRa)behavior.DesignView).Qat.MenuItems.Add(group);
        dt.Commit();
        UpdateMenu();
    }

    private void onRemoveMenu(object sender, EventArgs e)
    {
        // Mirror of onRemQat for MenuItems: a missing group changes nothing beyond the re-sync.
        RibbonQatItemCollection items = ((MellaRa)behavior.DesignView).Qat.MenuItems;
        int index = items.IndexOf(group);
        if (index >= 0)
        {
            DesignerTransaction dt = behavior.DesignerHost.CreateTransaction(DesignStrings.MiscStrings.RemoveFromHot);
            RibbonItem qatItem = items[index];
            qatItem.Detach();
            items.RemoveAt(index);
            qatItem.Dispose();
            dt.Commit();
        }
        UpdateMenu();
    }
}
