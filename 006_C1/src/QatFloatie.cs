/*
 * Builds the design-time floatie for a Quick Access Toolbar. The floatie is a popup with an
 * actions drop-down that adds new ribbon items to the toolbar, and a button that opens the
 * toolbar's settings form. The class holds one RibbonQat and uses the base class's behavior object
 * for hit testing, positioning, the designer host and the selection. CreateFloatie wires each
 * drop-down entry to an OnAdd handler. Every handler builds one new item and passes it to AddItem,
 * which initializes and inserts the item inside a single designer transaction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using C1.Util.Design.Floaties;
using C1.Win.Ribbon;
using C1.Win.Ribbon.Localization;

/// <summary>
/// Copy, paste and delete are all turned off, so the floatie offers only item creation and the
/// settings form.
/// </summary>
internal class QatFloatie : RibbonFloatieActions
{
    /// <summary>
    /// The toolbar this floatie edits; set once by the constructor and read by every other member.
    /// </summary>
    private RibbonQat qat;

    internal QatFloatie(RibbonQat owner) : base()
    {
        this.qat = owner;
        ((C1.Framework.Element)this.qat.XRibbonElement).HitTestable = false;
    }

    /// <summary>
    /// The base class works with the toolbar's own element, the same one made non-hit-testable in
    /// the constructor.
    /// </summary>
    internal override C1.Framework.Element Element
    {
        get
        {
            return this.qat.XRibbonElement;
        }
    }

    /// <summary>
    /// Copy, paste and delete each return false, so none of these base actions is offered for the
    /// toolbar.
    /// </summary>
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
        RibbonQatGlyph glAddAtomItem = behavior.GroupGlyph;
        // The && chain stops at the first false test, so the glyph is null-checked before its Qat
        // is read. The floatie counts as inside only when four things hold: the glyph belongs to
        // this very toolbar (compared by reference), the toolbar is not disposed, the behavior
        // contains it, and the cursor is over the glyph.
        return ((glAddAtomItem != null) && (!this.qat.IsDisposed) && (object)glAddAtomItem.Qat == (object)this.qat && behavior.ContainsItem(this.qat) && behavior.IsCursorOverGlyph(glAddAtomItem));
    }

    internal override System.Drawing.Point GetFloatiePosition()
    {
        // The grip rectangle is in design-view client coordinates; the false argument is passed
        // through to GetQatGrip unchanged.
        Rectangle rect = behavior.GetQatGrip(this.qat, false);
        // Anchors the floatie at the grip's bottom-left corner. For example, a grip at X 10, Y 4
        // with height 20 gives client point (10, 24), which is then converted to screen
        // coordinates.
        return ((Control)behavior.DesignView).PointToScreen(new Point(rect.X, rect.Y + rect.Height));
    }

    internal override void CreateFloatie()
    {
        // A new popup is created on each call and stored in the base field, which OnMiscSettings
        // later passes to the settings form.
        base.popup = new PopupFloatie(this);
        PopupFloatie floaties = (PopupFloatie)base.popup;
        floaties.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);
        // Must run before the entries below, because they are appended to the drop-down of the
        // actions button this call creates.
        this.CreateActionsButton();
        // Fourteen entries follow. Each one pairs an image, a click handler and a localized text,
        // and the same text becomes the transaction name in AddItem. Their order here is their
        // order in the drop-down.
        System.Windows.Forms.ToolStripMenuItem agItem = new System.Windows.Forms.ToolStripMenuItem();
        agItem.Image = ImageUtil.RibbonButton;
        agItem.Click += new EventHandler(this.OnAddButton);
        agItem.Text = DesignStrings.MiscStrings.AddButton;
        base.actionsButton.DropDown.Items.Add(agItem);
        System.Windows.Forms.ToolStripMenuItem agItem1 = new System.Windows.Forms.ToolStripMenuItem();
        agItem1.Image = ImageUtil.RibbonCheckBox;
        agItem1.Click += new EventHandler(this.OnAddCheckBox);
        agItem1.Text = DesignStrings.MiscStrings.AddCheckBox;
        base.actionsButton.DropDown.Items.Add(agItem1);
        System.Windows.Forms.ToolStripMenuItem agItem2 = new System.Windows.Forms.ToolStripMenuItem();
        agItem2.Image = ImageUtil.RibbonRadioButton;
        agItem2.Click += new EventHandler(this.OnAddRadioButton);
        agItem2.Text = DesignStrings.MiscStrings.AddRadioButton;
        base.actionsButton.DropDown.Items.Add(agItem2);
        System.Windows.Forms.ToolStripMenuItem agItem3 = new System.Windows.Forms.ToolStripMenuItem();
        agItem3.Image = ImageUtil.RibbonColorPicker;
        agItem3.Click += new EventHandler(this.OnAddColorPicker);
        agItem3.Text = DesignStrings.MiscStrings.AddColorPicker;
        base.actionsButton.DropDown.Items.Add(agItem3);
        System.Windows.Forms.ToolStripMenuItem agItem4 = new System.Windows.Forms.ToolStripMenuItem();
        agItem4.Image = ImageUtil.RibbonComboBox;
        agItem4.Click += new EventHandler(this.OnAddComboBox);
        agItem4.Text = DesignStrings.MiscStrings.AddComboBox;
        base.actionsButton.DropDown.Items.Add(agItem4);
        System.Windows.Forms.ToolStripMenuItem agItem5 = new System.Windows.Forms.ToolStripMenuItem();
        agItem5.Image = ImageUtil.RibbonDatePicker;
        agItem5.Click += new EventHandler(this.OnAddDatePicker);
        agItem5.Text = DesignStrings.MiscStrings.AddDatePicker;
        base.actionsButton.DropDown.Items.Add(agItem5);
        System.Windows.Forms.ToolStripMenuItem agItem6 = new System.Windows.Forms.ToolStripMenuItem();
        // The font combo box entry reuses the combo box image.
        agItem6.Image = ImageUtil.RibbonComboBox;
        agItem6.Click += new EventHandler(this.OnAddFontComboBox);
        agItem6.Text = DesignStrings.MiscStrings.AddFontComboBox;
        base.actionsButton.DropDown.Items.Add(agItem6);
        System.Windows.Forms.ToolStripMenuItem agItem7 = new System.Windows.Forms.ToolStripMenuItem();
        agItem7.Image = ImageUtil.RibbonGallery;
        agItem7.Click += new EventHandler(this.OnAddGallery);
        agItem7.Text = DesignStrings.MiscStrings.AddGallery;
        base.actionsButton.DropDown.Items.Add(agItem7);
        System.Windows.Forms.ToolStripMenuItem agItem8 = new System.Windows.Forms.ToolStripMenuItem();
        agItem8.Image = ImageUtil.RibbonMenu;
        agItem8.Click += new EventHandler(this.OnAddMenu);
        agItem8.Text = DesignStrings.MiscStrings.AddMenu;
        base.actionsButton.DropDown.Items.Add(agItem8);
        System.Windows.Forms.ToolStripMenuItem agItem9 = new System.Windows.Forms.ToolStripMenuItem();
        agItem9.Image = ImageUtil.RibbonNumericBox;
        agItem9.Click += new EventHandler(this.OnAddNumericBox);
        agItem9.Text = DesignStrings.MiscStrings.AddNumericBox;
        base.actionsButton.DropDown.Items.Add(agItem9);
        System.Windows.Forms.ToolStripMenuItem agItem10 = new System.Windows.Forms.ToolStripMenuItem();
        agItem10.Image = ImageUtil.RibbonSeparator;
        agItem10.Click += new EventHandler(this.OnAddSeparator);
        agItem10.Text = DesignStrings.MiscStrings.AddSeparator;
        base.actionsButton.DropDown.Items.Add(agItem10);
        System.Windows.Forms.ToolStripMenuItem agItem11 = new System.Windows.Forms.ToolStripMenuItem();
        agItem11.Image = ImageUtil.RibbonSplitButton;
        agItem11.Click += new EventHandler(this.OnAddSplitButton);
        agItem11.Text = DesignStrings.MiscStrings.AddSplitButton;
        base.actionsButton.DropDown.Items.Add(agItem11);
        System.Windows.Forms.ToolStripMenuItem agItem12 = new System.Windows.Forms.ToolStripMenuItem();
        agItem12.Image = ImageUtil.RibbonTimePicker;
        agItem12.Click += new EventHandler(this.OnAddTimePicker);
        agItem12.Text = DesignStrings.MiscStrings.AddTimePicker;
        base.actionsButton.DropDown.Items.Add(agItem12);
        System.Windows.Forms.ToolStripMenuItem agItem13 = new System.Windows.Forms.ToolStripMenuItem();
        agItem13.Image = ImageUtil.RibbonToggleButton;
        agItem13.Click += new EventHandler(this.OnAddToggleButton);
        agItem13.Text = DesignStrings.MiscStrings.AddToggleButton;
        base.actionsButton.DropDown.Items.Add(agItem13);
        // The settings button goes directly on the popup, beside the actions button, rather than
        // into its drop-down.
        System.Windows.Forms.ToolStripButton glButton = new System.Windows.Forms.ToolStripButton();
        glButton.Image = ImageUtil.FloatieMisc;
        glButton.Click += new EventHandler(this.OnMiscSettings);
        glButton.ToolTipText = DesignStrings.MiscStrings.MiscSettings;
        base.popup.Items.Add(glButton);
    }

    /// <summary>
    /// Adds nothing to the base implementation.
    /// </summary>
    internal override void Attach(RibbonDesignHelper uiItem)
    {
        base.Attach(uiItem);
    }

    private void AddItem(RibbonItem item, string transactionName)
    {
        // Groups the item's initialization and insertion into one designer transaction named after
        // the menu text, so the host sees them as a single change.
        System.ComponentModel.Design.DesignerTransaction transaction = behavior.DesignerHost.CreateTransaction(transactionName);
        // The item is initialized with the toolbar's collection before being inserted into that
        // same collection.
        item.InitializeNew(this.qat.Items);
        ((RibbonItemCollectionBase)this.qat.Items).Add(item);
        // No path here cancels the transaction; it is always committed, and the selection is
        // cleared only afterwards.
        transaction.Commit();
        behavior.ClearSelection();
    }

    /// <summary>
    /// Each OnAdd handler builds one new item of its own type and hands it to AddItem, together
    /// with the text of its menu entry.
    /// </summary>
    private void OnAddButton(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonButton(), DesignStrings.MiscStrings.AddButton);
    }

    private void OnAddCheckBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonCheckBox(), DesignStrings.MiscStrings.AddCheckBox);
    }

    private void OnAddRadioButton(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonRadioButton(), DesignStrings.MiscStrings.AddRadioButton);
    }

    private void OnAddColorPicker(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonColorPicker(), DesignStrings.MiscStrings.AddColorPicker);
    }

    private void OnAddComboBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonComboBox(), DesignStrings.MiscStrings.AddComboBox);
    }

    private void OnAddFontComboBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonFontComboBox(), DesignStrings.MiscStrings.AddFontComboBox);
    }

    private void OnAddDatePicker(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonDatePicker(), DesignStrings.MiscStrings.AddDatePicker);
    }

    private void OnAddGallery(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonGallery(), DesignStrings.MiscStrings.AddGallery);
    }

    private void OnAddMenu(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonMenu(), DesignStrings.MiscStrings.AddMenu);
    }

    private void OnAddNumericBox(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonNumericBox(), DesignStrings.MiscStrings.AddNumericBox);
    }

    private void OnAddSeparator(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonSeparator(), DesignStrings.MiscStrings.AddSeparator);
    }

    private void OnAddSplitButton(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonSplitButton(), DesignStrings.MiscStrings.AddSplitButton);
    }

    private void OnAddTimePicker(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonTimePicker(), DesignStrings.MiscStrings.AddTimePicker);
    }

    private void OnAddToggleButton(object sender, System.EventArgs e)
    {
        this.AddItem(new RibbonToggleButton(), DesignStrings.MiscStrings.AddToggleButton);
    }

    /// <summary>
    /// Shows the floatie form with the settings of the Quick Access Toolbar.
    /// </summary>
    private void OnMiscSettings(object sender, System.EventArgs e)
    {
        // Opens the settings form for this toolbar, passing the popup that CreateFloatie stored
        // and the clicked strip item. If the sender is not a ToolStripItem, "sender as
        // ToolStripItem" yields null.
        behavior.RibbonHost.ShowFloatieForm(base.popup, sender as ToolStripItem, new QatFormContext(this.qat));
    }
}
