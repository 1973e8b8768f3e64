/*
 * Builds the design-time floatie for one pane of a C1StatusBar, either left or right, as chosen by
 * the flag passed to the constructor. The actions drop-down lists item types. Each OnAdd handler
 * creates one item, and AddItem inserts it into that pane's collection inside a designer
 * transaction, bracketed by change notifications on the matching pane property. Attach looks up
 * the property descriptor that AddItem later passes to those notifications. Positioning, hit
 * testing and the selection check all go through the base class's behavior object.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;
using C1.Util.Design.Floaties;

/// <summary>
/// Copy, paste and delete are all turned off; the floatie only adds items to its pane.
/// </summary>
class StatusBarPaneFloatie : RibbonFloatieActions
{
    /// <summary>
    /// The status bar whose left or right pane items this floatie adds to.
    /// </summary>
    private C1StatusBar statusBar;

    /// <summary>
    /// The property decriptor for left pane or right pane items of C1StatusBar, which will be type editted.
    /// </summary>
    private PropertyDescriptor bsMultiPaneItem;

    /// <summary>
    /// True if the invoker is the right pane of the status bar
    /// </summary>
    private bool isRight;

    internal StatusBarPaneFloatie(C1StatusBar owner, bool right) : base()
    {
        this.statusBar = owner;
        // isRight is assigned only here. It picks the pane for Element, hit testing, positioning,
        // the property name and the target collection.
        this.isRight = right;
    }

    internal override C1.Framework.Element Element
    {
        get
        {
            // Returns the right or left pane area of the status bar's element, so the base class
            // works with that pane only.
            XStatusBar xMultiPanel = statusBar.XStatusBar;
            if (isRight)
                return xMultiPanel.RightPaneArea;
            else
                return xMultiPanel.LeftPaneArea;
        }
    }

    protected override bool CanCopy()
    {
        return false;
    }

    protected override bool CanPaste()
    {
        return false;
    }

    protected override bool CanDelete()
    {
        return false;
    }

    internal override bool IsInsideOwner()
    {
        // Starts false. It becomes true only when the extra glyph exists, the status bar is not
        // disposed, the glyph sits in a pane on this floatie's side, the cursor is over it, and
        // the status bar is among the selected components.
        bool result = false;
        StatusPaneGlyph glMultiPanelItem = behavior.ExtraGlyph;
        if (glMultiPanelItem != null && !((Control)statusBar).IsDisposed &&
            glMultiPanelItem.InPane && glMultiPanelItem.InRightPane == this.isRight && behavior.IsCursorOverGlyph(glMultiPanelItem))
        {
            // Scans the current selection for the status bar by reference and stops at the first
            // match; an empty selection leaves the result false.
            foreach (object selectedComponent in behavior.SelectionService.GetSelectedComponents())
            {
                if ((IComponent)selectedComponent == (IComponent)this.statusBar)
                {
                    result = true;
                    break;
                }
            }

        }
        return result;
    }

    internal override System.Drawing.Point GetFloatiePosition()
    {
        // Anchors at the bottom-left corner of the pane grip. For example, a grip at X 200, Y 2
        // with height 18 maps client point (200, 20) to the screen.
        Rectangle rect = behavior.GetStatusBarPaneGrip(isRight, false);
        return ((Control)behavior.DesignView).PointToScreen(new Point(rect.X, rect.Y + rect.Height));
    }

    internal override void CreateFloatie()
    {
        base.popup = new PopupFloatie(this);
        PopupFloatie floaties = (PopupFloatie)base.popup;
        floaties.HelpVisibleChanged += new EventHandler(base.OnHelpVisibleChanged);
        // Must precede the entries below, which go into the drop-down of the actions button this
        // call creates.
        this.CreateActionsButton();
        // Seventeen entries follow, in drop-down order. Each has an image, a click handler and a
        // localized text that AddItem reuses as the transaction name.
        System.Windows.Forms.ToolStripMenuItem button = new System.Windows.Forms.ToolStripMenuItem();
        button.Image = ImageUtil.RibbonButton;
        button.Click += new EventHandler(this.OnAddButton);
        button.Text = DesignStrings.MiscStrings.AddButton;
        base.actionsButton.DropDown.Items.Add(button);
        System.Windows.Forms.ToolStripMenuItem colorPicker = new System.Windows.Forms.ToolStripMenuItem();
        colorPicker.Image = ImageUtil.RibbonColorPicker;
        colorPicker.Click += new EventHandler(this.OnAddColorPicker);
        colorPicker.Text = DesignStrings.MiscStrings.AddColorPicker;
        base.actionsButton.DropDown.Items.Add(colorPicker);
        System.Windows.Forms.ToolStripMenuItem comboBox = new System.Windows.Forms.ToolStripMenuItem();
        comboBox.Image = ImageUtil.RibbonComboBox;
        comboBox.Click += new EventHandler(this.OnAddComboBox);
        comboBox.Text = DesignStrings.MiscStrings.AddComboBox;
        base.actionsButton.DropDown.Items.Add(comboBox);
        System.Windows.Forms.ToolStripMenuItem datePicker = new System.Windows.Forms.ToolStripMenuItem();
        datePicker.Image = ImageUtil.RibbonDatePicker;
        datePicker.Click += new EventHandler(this.OnAddDatePicker);
        datePicker.Text = DesignStrings.MiscStrings.AddDatePicker;
        base.actionsButton.DropDown.Items.Add(datePicker);
        System.Windows.Forms.ToolStripMenuItem fontComboBox = new System.Windows.Forms.ToolStripMenuItem();
        // The font combo box entry reuses the combo box image.
        fontComboBox.Image = ImageUtil.RibbonComboBox;
        fontComboBox.Click += new EventHandler(this.OnAddFontComboBox);
        fontComboBox.Text = DesignStrings.MiscStrings.AddFontComboBox;
        base.actionsButton.DropDown.Items.Add(fontComboBox);
        System.Windows.Forms.ToolStripMenuItem gallery = new System.Windows.Forms.ToolStripMenuItem();
        gallery.Image = ImageUtil.RibbonGallery;
        gallery.Click += new EventHandler(this.OnAddGallery);
        gallery.Text = DesignStrings.MiscStrings.AddGallery;
        base.actionsButton.DropDown.Items.Add(gallery);
        System.Windows.Forms.ToolStripMenuItem label = new System.Windows.Forms.ToolStripMenuItem();
        label.Image = ImageUtil.RibbonLabel;
        label.Click += new EventHandler(this.OnAddLabel);
        label.Text = DesignStrings.MiscStrings.AddLabel;
        base.actionsButton.DropDown.Items.Add(label);
        System.Windows.Forms.ToolStripMenuItem menu = new System.Windows.Forms.ToolStripMenuItem();
        menu.Image = ImageUtil.RibbonMenu;
        menu.Click += new EventHandler(this.OnAddMenu);
        menu.Text = DesignStrings.MiscStrings.AddMenu;
        base.actionsButton.DropDown.Items.Add(menu);
        System.Windows.Forms.ToolStripMenuItem numericBox = new System.Windows.Forms.ToolStripMenuItem();
        numericBox.Image = ImageUtil.RibbonNumericBox;
        numericBox.Click += new EventHandler(this.OnAddNumericBox);
        numericBox.Text = DesignStrings.MiscStrings.AddNumericBox;
        base.actionsButton.DropDown.Items.Add(numericBox);
        System.Windows.Forms.ToolStripMenuItem progressBar = new System.Windows.Forms.ToolStripMenuItem();
        progressBar.Image = ImageUtil.RibbonProgressBar;
        progressBar.Click += new EventHandler(this.OnAddProgressBar);
        progressBar.Text = DesignStrings.MiscStrings.AddProgressBar;
        base.actionsButton.DropDown.Items.Add(progressBar);
        System.Windows.Forms.ToolStripMenuItem separator = new System.Windows.Forms.ToolStripMenuItem();
        separator.Image = ImageUtil.RibbonSeparator;
        separator.Click += new EventHandler(this.OnAddSeparator);
        separator.Text = DesignStrings.MiscStrings.AddSeparator;
        base.actionsButton.DropDown.Items.Add(separator);
        System.Windows.Forms.ToolStripMenuItem splitButton = new System.Windows.Forms.ToolStripMenuItem();
        splitButton.Image = ImageUtil.RibbonSplitButton;
        splitButton.Click += new EventHandler(this.OnAddSplitButton);
        splitButton.Text = DesignStrings.MiscStrings.AddSplitButton;
        base.actionsButton.DropDown.Items.Add(splitButton);
        System.Windows.Forms.ToolStripMenuItem textBox = new System.Windows.Forms.ToolStripMenuItem();
        textBox.Image = ImageUtil.RibbonTextBox;
        textBox.Click += new EventHandler(this.OnAddTextBox);
        textBox.Text = DesignStrings.MiscStrings.AddTextBox;
        base.actionsButton.DropDown.Items.Add(textBox);
        System.Windows.Forms.ToolStripMenuItem timePicker = new System.Windows.Forms.ToolStripMenuItem();
        timePicker.Image = ImageUtil.RibbonTimePicker;
        timePicker.Click += new EventHandler(this.OnAddTimePicker);
        timePicker.Text = DesignStrings.MiscStrings.AddTimePicker;
        base.actionsButton.DropDown.Items.Add(timePicker);
        System.Windows.Forms.ToolStripMenuItem toggleButton = new System.Windows.Forms.ToolStripMenuItem();
        toggleButton.Image = ImageUtil.RibbonToggleButton;
        toggleButton.Click += new EventHandler(this.OnAddToggleButton);
        toggleButton.Text = DesignStrings.MiscStrings.AddToggleButton;
        base.actionsButton.DropDown.Items.Add(toggleButton);
        System.Windows.Forms.ToolStripMenuItem trackBar = new System.Windows.Forms.ToolStripMenuItem();
        trackBar.Image = ImageUtil.RibbonTrackBar;
        trackBar.Click += new EventHandler(this.OnAddTrackBar);
        trackBar.Text = DesignStrings.MiscStrings.AddTrackBar;
        base.actionsButton.DropDown.Items.Add(trackBar);
        // Unlike the other entries, the control host entry opens a picker dialog before anything
        // is added.
        System.Windows.Forms.ToolStripMenuItem controlHost = new System.Windows.Forms.ToolStripMenuItem();
        controlHost.Image = ImageUtil.RibbonControlHost;
        controlHost.Click += new EventHandler(this.OnAddControlHost);
        controlHost.Text = DesignStrings.MiscStrings.AddControlHost;
        base.actionsButton.DropDown.Items.Add(controlHost);
    }

    internal override void Attach(RibbonDesignHelper uiItem)
    {
        base.Attach(uiItem);

        // After the base attach, looks up the RightPaneItems or LeftPaneItems property by name;
        // every AddItem call reuses this descriptor.
        bsMultiPaneItem = behavior.FindProperty(statusBar, isRight ? "RightPaneItems" : "LeftPaneItems");
    }

    private void AddItem(RibbonItem item, string transactionName)
    {
        // The transaction is opened before the item is initialized, so a refused change below can
        // cancel the whole step.
        DesignerTransaction transaction = behavior.DesignerHost.CreateTransaction(transactionName);
        RibbonItemCollection items = isRight ? statusBar.RightPaneItems : statusBar.LeftPaneItems;

        // The item is initialized against its destination collection before the change is
        // announced.
        item.InitializeNew(items);

        // If NotifyChanging returns false, the new item is disposed and the transaction cancelled.
        // Nothing reaches the collection and the selection is left as it is.
        if (!behavior.NotifyChanging(statusBar, bsMultiPaneItem))
        {
            item.Dispose();
            transaction.Cancel();
            return;
        }

        // The insertion sits between NotifyChanging and NotifyChanged on the pane property, so
        // both notifications bracket the actual change.
        items.Add(item);

        behavior.NotifyChanged(statusBar, bsMultiPaneItem);
        // Commit comes after NotifyChanged, and the selection is cleared last.
        transaction.Commit();
        behavior.ClearSelection();
    }

    /// <summary>
    /// Each handler below builds one new item of its type and passes it to AddItem, using its menu
    /// text as the transaction name.
    /// </summary>
    private void OnAddButton(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonButton(), DesignStrings.MiscStrings.AddButton);
    }

    private void OnAddColorPicker(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonColorPicker(), DesignStrings.MiscStrings.AddColorPicker);
    }

    private void OnAddComboBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonComboBox(), DesignStrings.MiscStrings.AddComboBox);
    }

    private void OnAddDatePicker(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonDatePicker(), DesignStrings.MiscStrings.AddDatePicker);
    }

    private void OnAddFontComboBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonFontComboBox(), DesignStrings.MiscStrings.AddFontComboBox);
    }

    private void OnAddGallery(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonGallery(), DesignStrings.MiscStrings.AddGallery);
    }

    private void OnAddLabel(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonLabel(), DesignStrings.MiscStrings.AddLabel);
    }

    private void OnAddMenu(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonMenu(), DesignStrings.MiscStrings.AddMenu);
    }

    private void OnAddNumericBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonNumericBox(), DesignStrings.MiscStrings.AddNumericBox);
    }

    private void OnAddProgressBar(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonProgressBar(), DesignStrings.MiscStrings.AddProgressBar);
    }

    private void OnAddSeparator(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonSeparator(), DesignStrings.MiscStrings.AddSeparator);
    }

    private void OnAddSplitButton(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonSplitButton(), DesignStrings.MiscStrings.AddSplitButton);
    }

    private void OnAddTextBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonTextBox(), DesignStrings.MiscStrings.AddTextBox);
    }

    private void OnAddTimePicker(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonTimePicker(), DesignStrings.MiscStrings.AddTimePicker);
    }

    private void OnAddToggleButton(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonToggleButton(), DesignStrings.MiscStrings.AddToggleButton);
    }

    private void OnAddTrackBar(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonTrackBar(), DesignStrings.MiscStrings.AddTrackBar);
    }

    private void OnAddControlHost(object sender, System.EventArgs e)
    {
        // The picker is built with the designer host; the true argument is passed on unchanged.
        ControlHostPickerDialog editor = new ControlHostPickerDialog(behavior.DesignerHost, true);
        RibbonItem addedItem = null;
        if (editor.ShowDialog() == DialogResult.OK)
        {
            // The chosen constructor is invoked with no arguments, and the result is cast to
            // RibbonItem.
            addedItem = (RibbonItem)editor.SelectedConstructor.Invoke(new object[0]);
        }
        // The dialog is disposed whether or not OK was chosen, and before the item is added.
        editor.Dispose();
        // Cancelling the dialog leaves addedItem null, so nothing is added and no transaction is
        // opened.
        if (addedItem != null)
        {
            this.AddItem(addedItem, DesignStrings.MiscStrings.AddControlHost);
        }
    }
}
