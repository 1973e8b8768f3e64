/*
 * Builds the design-time floating toolbars ("floaties") for two kinds of ribbon toolbar, the
 * bottom toolbar and the config toolbar, in two near-identical classes. Each provider wraps one
 * toolbar and turns off hit testing on its element. It places its popup under the toolbar's grip
 * and fills an actions drop-down with one entry per ribbon item type, plus a separate
 * misc-settings button. Clicking an entry creates a new item and adds it to the toolbar's Items
 * inside a designer transaction, bracketed by NotifyChanging and NotifyChanged. Attach must run
 * before any entry is clicked, because it looks up the Items property descriptor those
 * notifications need.
 */
using System;
using C1.Framework;
using System.Drawing;
using C1.Win.Ribbon;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Util.Design.Floaties;
using System.Windows.Forms;
using MiscStrings = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings;

#region BottomToolBarFloatieProvider
/// <summary>
/// Floatie provider for a RibbonBottomToolBar. It offers adding items to the toolbar and opening
/// misc settings, and refuses copy, paste and delete of the toolbar itself.
/// </summary>
class BottomToolBarFloatieProvider : RibbonFloatieActions
{
    /// <summary>
    /// The toolbar this provider serves. It is set once in the constructor, and every other member
    /// reads it.
    /// </summary>
    RibbonBottomToolBar _toolBar;
    /// <summary>
    /// Descriptor of the toolbar's Items property, found in Attach and passed to NotifyChanging and
    /// NotifyChanged. It is null until Attach has run.
    /// </summary>
    PropertyDescriptor _propertyItems;

    internal BottomToolBarFloatieProvider(RibbonBottomToolBar ribbonBottomToolBar)
    {
        // The provider's Element (the toolbar's XRibbonElement) is marked not hit-testable as soon
        // as the provider is built.
        this._toolBar = ribbonBottomToolBar;
        ((Element)this._toolBar.XRibbonElement).HitTestable = false;
    }

    /// <summary>
    /// The same XRibbonElement whose HitTestable flag the constructor cleared.
    /// </summary>
    internal override Element Element
    {
        get { return this._toolBar.XRibbonElement; }
    }

    /// <summary>
    /// Copy, paste and delete are all refused for this toolbar. Its contents change only through
    /// the Add entries built in CreateFloatie.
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
        RibbonBottomToolBarGlyph glyph = this.behavior.ContainerGlyph;
        // True only when all five tests pass. The && chain stops at the first failure, so a null
        // glyph is never dereferenced and a disposed toolbar returns false before the behavior is
        // asked about items or the cursor. A glyph that belongs to a different bottom toolbar also
        // gives false.
        return glyph != null && !this._toolBar.IsDisposed && glyph.BottomToolBar == this._toolBar && this.behavior.ContainsItem(this._toolBar) && this.behavior.IsCursorOverGlyph(glyph);
    }

    internal override Point GetFloatiePosition()
    {
        // Takes the toolbar's grip rectangle from the behavior; the floatie is anchored to it.
        Rectangle rectangle = this.behavior.GetBottomToolBarGrip(this._toolBar, false);
        // The anchor is the grip's left edge at its bottom, converted from DesignView client
        // coordinates to screen coordinates. Example: a grip at X=10, Y=40 with height 20 gives
        // client point (10, 60), which PointToScreen then shifts by the view's screen origin.
        return ((Control)this.behavior.DesignView).PointToScreen(new Point(rectangle.X, rectangle.Y + rectangle.Height));
    }

    internal override void CreateFloatie()
    {
        // The popup is created and its HelpVisibleChanged event hooked before anything is added to
        // it.
        popup = new PopupFloatie(this);
        popup.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);
        // The Add entries below are put into actionsButton's drop-down, so CreateActionsButton has
        // to run first.
        this.CreateActionsButton();

        // Each entry follows the same pattern: image, click handler, localized text, then added to
        // the drop-down. The order of these blocks is the order the entries appear in the menu.
        ToolStripMenuItem add_button = new ToolStripMenuItem();
        add_button.Image = ImageUtil.RibbonButton;
        add_button.Click += new EventHandler(this.Item_Button_Click);
        add_button.Text = MiscStrings.AddButton;
        actionsButton.DropDown.Items.Add(add_button);

        ToolStripMenuItem add_checkbox = new ToolStripMenuItem();
        add_checkbox.Image = ImageUtil.RibbonCheckBox;
        add_checkbox.Click += new EventHandler(this.Item_CheckBox_Click);
        add_checkbox.Text = MiscStrings.AddCheckBox;
        actionsButton.DropDown.Items.Add(add_checkbox);

        ToolStripMenuItem add_radiobutton = new ToolStripMenuItem();
        add_radiobutton.Image = ImageUtil.RibbonRadioButton;
        add_radiobutton.Click += new EventHandler(this.Item_RadioButton_Click);
        add_radiobutton.Text = MiscStrings.AddRadioButton;
        actionsButton.DropDown.Items.Add(add_radiobutton);

        ToolStripMenuItem add_colorpicker = new ToolStripMenuItem();
        add_colorpicker.Image = ImageUtil.RibbonColorPicker;
        add_colorpicker.Click += new EventHandler(this.Item_ColorPicker_Click);
        add_colorpicker.Text = MiscStrings.AddColorPicker;
        actionsButton.DropDown.Items.Add(add_colorpicker);

        ToolStripMenuItem add_combobox = new ToolStripMenuItem();
        add_combobox.Image = ImageUtil.RibbonComboBox;
        add_combobox.Click += new EventHandler(this.Item_ComboBox_Click);
        add_combobox.Text = MiscStrings.AddComboBox;
        actionsButton.DropDown.Items.Add(add_combobox);

        ToolStripMenuItem add_datepicker = new ToolStripMenuItem();
        add_datepicker.Image = ImageUtil.RibbonDatePicker;
        add_datepicker.Click += new EventHandler(this.Item_DatePicker_Click);
        add_datepicker.Text = MiscStrings.AddDatePicker;
        actionsButton.DropDown.Items.Add(add_datepicker);

        ToolStripMenuItem add_fontcombobox = new ToolStripMenuItem();
        // The font combo box entry reuses the plain combo box image.
        add_fontcombobox.Image = ImageUtil.RibbonComboBox;
        add_fontcombobox.Click += new EventHandler(this.Item_FontComboBox_Click);
        add_fontcombobox.Text = MiscStrings.AddFontComboBox;
        actionsButton.DropDown.Items.Add(add_fontcombobox);

        ToolStripMenuItem add_gallery = new ToolStripMenuItem();
        add_gallery.Image = ImageUtil.RibbonGallery;
        add_gallery.Click += new EventHandler(this.Item_Gallery_Click);
        add_gallery.Text = MiscStrings.AddGallery;
        actionsButton.DropDown.Items.Add(add_gallery);

        ToolStripMenuItem add_label = new ToolStripMenuItem();
        add_label.Image = ImageUtil.RibbonLabel;
        add_label.Click += new EventHandler(this.Item_Label_Click);
        add_label.Text = MiscStrings.AddLabel;
        actionsButton.DropDown.Items.Add(add_label);

        ToolStripMenuItem add_menu = new ToolStripMenuItem();
        add_menu.Image = ImageUtil.RibbonMenu;
        add_menu.Click += new EventHandler(this.Item_Menu_Click);
        add_menu.Text = MiscStrings.AddMenu;
        actionsButton.DropDown.Items.Add(add_menu);

        ToolStripMenuItem add_numericbox = new ToolStripMenuItem();
        add_numericbox.Image = ImageUtil.RibbonNumericBox;
        add_numericbox.Click += new EventHandler(this.Item_NumericBox_Click);
        add_numericbox.Text = MiscStrings.AddNumericBox;
        actionsButton.DropDown.Items.Add(add_numericbox);

        ToolStripMenuItem add_progressbar = new ToolStripMenuItem();
        add_progressbar.Image = ImageUtil.RibbonProgressBar;
        add_progressbar.Click += new EventHandler(this.Item_ProgressBar_Click);
        add_progressbar.Text = MiscStrings.AddProgressBar;
        actionsButton.DropDown.Items.Add(add_progressbar);

        ToolStripMenuItem add_seperator = new ToolStripMenuItem();
        add_seperator.Image = ImageUtil.RibbonSeparator;
        add_seperator.Click += new EventHandler(this.Item_Separator_Click);
        add_seperator.Text = MiscStrings.AddSeparator;
        actionsButton.DropDown.Items.Add(add_seperator);

        ToolStripMenuItem add_splitbutton = new ToolStripMenuItem();
        add_splitbutton.Image = ImageUtil.RibbonSplitButton;
        add_splitbutton.Click += new EventHandler(this.Item_SplitButton_Click);
        add_splitbutton.Text = MiscStrings.AddSplitButton;
        actionsButton.DropDown.Items.Add(add_splitbutton);

        ToolStripMenuItem add_textbox = new ToolStripMenuItem();
        add_textbox.Image = ImageUtil.RibbonTextBox;
        add_textbox.Click += new EventHandler(this.Item_TextBox_Click);
        add_textbox.Text = MiscStrings.AddTextBox;
        actionsButton.DropDown.Items.Add(add_textbox);

        ToolStripMenuItem add_timepicker = new ToolStripMenuItem();
        add_timepicker.Image = ImageUtil.RibbonTimePicker;
        add_timepicker.Click += new EventHandler(this.Item_TimePicker_Click);
        add_timepicker.Text = MiscStrings.AddTimePicker;
        actionsButton.DropDown.Items.Add(add_timepicker);

        ToolStripMenuItem add_togglebutton = new ToolStripMenuItem();
        add_togglebutton.Image = ImageUtil.RibbonToggleButton;
        add_togglebutton.Click += new EventHandler(this.Item_ToggleButton_Click);
        add_togglebutton.Text = MiscStrings.AddToggleButton;
        actionsButton.DropDown.Items.Add(add_togglebutton);

        ToolStripMenuItem add_trackbar = new ToolStripMenuItem();
        add_trackbar.Image = ImageUtil.RibbonTrackBar;
        add_trackbar.Click += new EventHandler(this.Item_TrackBar_Click);
        add_trackbar.Text = MiscStrings.AddTrackBar;
        actionsButton.DropDown.Items.Add(add_trackbar);

        // Unlike the other entries, this one does not create a fixed item type; its handler lets
        // the user pick one in a dialog.
        ToolStripMenuItem add_controlhost = new ToolStripMenuItem();
        add_controlhost.Image = ImageUtil.RibbonControlHost;
        add_controlhost.Click += new EventHandler(this.Item_ControlHost_Click);
        add_controlhost.Text = MiscStrings.AddControlHost;
        actionsButton.DropDown.Items.Add(add_controlhost);

        //Other button
        ToolStripButton other = new ToolStripButton();
        // This button sits on the popup itself, not in the actions drop-down, and opens the
        // misc-settings form for the toolbar.
        other.Image = ImageUtil.FloatieMisc;
        other.Click += new EventHandler(this.Button_Other_Click);
        other.ToolTipText = MiscStrings.MiscSettings;
        popup.Items.Add(other);
    }

    internal override void Attach(RibbonDesignHelper helper)
    {
        // The base class is attached with the helper first, and the Items lookup then goes through
        // behavior.
        base.Attach(helper);

        // The descriptor found here is used by every Add operation for its change notifications.
        this._propertyItems = this.behavior.FindProperty(this._toolBar, "Items");
    }
    #region Item_Click
    /// <summary>
    /// Adds newItem to the toolbar's Items as one undoable designer transaction named desc. If
    /// NotifyChanging refuses the change, the item is disposed, the transaction is cancelled and
    /// the toolbar is left untouched. Otherwise the item is added, the change is reported, the
    /// transaction is committed and the selection is cleared.
    /// </summary>
    private void Item(RibbonItem newItem, string desc)
    {
        // desc is the same localized text shown on the menu entry, so the transaction carries the
        // entry's name.
        DesignerTransaction transaction = this.behavior.DesignerHost.CreateTransaction(desc);

        //Initialize
        newItem.InitializeNew(this._toolBar.Items);

        // InitializeNew has already been called with the Items collection, but the item is not yet
        // in it. On refusal it is only disposed, and the transaction is cancelled so no empty step
        // is left.
        if (!this.behavior.NotifyChanging(this._toolBar, this._propertyItems))
        {
            newItem.Dispose();
            transaction.Cancel();
            return;
        }

        // The add happens strictly between NotifyChanging and NotifyChanged, so the designer sees
        // the Items change bracketed by the two notifications.
        this._toolBar.Items.Add(newItem);

        this.behavior.NotifyChanged(this._toolBar, this._propertyItems);

        // Commit comes only after NotifyChanged, so the change notification falls inside the
        // transaction.
        transaction.Commit();

        // Selection is cleared only on the success path; a refused add returns earlier and leaves
        // it as it was.
        this.behavior.ClearSelection();
    }

    /// <summary>
    /// Each fixed-type handler makes a fresh item instance and passes the matching menu text as the
    /// transaction name, so two clicks add two separate items.
    /// </summary>
    void Item_Button_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonButton(),
            MiscStrings.AddButton);
    }

    /// <summary>
    /// Same pattern as the button entry, for a check box.
    /// </summary>
    void Item_CheckBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonCheckBox(),
            MiscStrings.AddCheckBox);
    }

    /// <summary>
    /// Same pattern, for a radio button.
    /// </summary>
    void Item_RadioButton_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonRadioButton(),
            MiscStrings.AddRadioButton);
    }

    /// <summary>
    /// Same pattern, for a color picker.
    /// </summary>
    void Item_ColorPicker_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonColorPicker(),
            MiscStrings.AddColorPicker);
    }

    /// <summary>
    /// Same pattern, for a combo box.
    /// </summary>
    void Item_ComboBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonComboBox(),
            MiscStrings.AddComboBox);
    }

    /// <summary>
    /// Same pattern, for a date picker.
    /// </summary>
    void Item_DatePicker_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonDatePicker(),
            MiscStrings.AddDatePicker);
    }

    /// <summary>
    /// Same pattern, for a font combo box.
    /// </summary>
    void Item_FontComboBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonFontComboBox(),
            MiscStrings.AddFontComboBox);
    }

    /// <summary>
    /// Same pattern, for a gallery.
    /// </summary>
    void Item_Gallery_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonGallery(),
            MiscStrings.AddGallery);
    }

    /// <summary>
    /// Same pattern, for a label.
    /// </summary>
    void Item_Label_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonLabel(),
            MiscStrings.AddLabel);
    }

    /// <summary>
    /// Same pattern, for a menu.
    /// </summary>
    void Item_Menu_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonMenu(),
            MiscStrings.AddMenu);
    }

    /// <summary>
    /// Same pattern, for a numeric box.
    /// </summary>
    void Item_NumericBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonNumericBox(),
            MiscStrings.AddNumericBox);
    }

    /// <summary>
    /// Same pattern, for a progress bar.
    /// </summary>
    void Item_ProgressBar_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonProgressBar(),
            MiscStrings.AddProgressBar);
    }

    /// <summary>
    /// Same pattern, for a separator.
    /// </summary>
    void Item_Separator_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonSeparator(),
            MiscStrings.AddSeparator);
    }

    /// <summary>
    /// Same pattern, for a split button.
    /// </summary>
    void Item_SplitButton_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonSplitButton(),
            MiscStrings.AddSplitButton);
    }

    /// <summary>
    /// Same pattern, for a text box.
    /// </summary>
    void Item_TextBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonTextBox(),
            MiscStrings.AddTextBox);
    }

    /// <summary>
    /// Same pattern, for a time picker.
    /// </summary>
    void Item_TimePicker_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonTimePicker(),
            MiscStrings.AddTimePicker);
    }

    /// <summary>
    /// Same pattern, for a toggle button.
    /// </summary>
    void Item_ToggleButton_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonToggleButton(),
            MiscStrings.AddToggleButton);
    }

    /// <summary>
    /// Same pattern, for a track bar.
    /// </summary>
    void Item_TrackBar_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonTrackBar(),
            MiscStrings.AddTrackBar);
    }

    /// <summary>
    /// Lets the user choose a control-host type in a dialog, then adds an instance of it through
    /// the same transaction path as the other entries.
    /// </summary>
    void Item_ControlHost_Click(object sender, EventArgs e)
    {
        // The picker receives the designer host along with a true flag.
        ControlHostPickerDialog dlg = new ControlHostPickerDialog(this.behavior.DesignerHost, true);
        RibbonItem item = null;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
            // The chosen type is built through its parameterless constructor and cast to
            // RibbonItem. This happens only when the dialog returns OK.
            item = (RibbonItem)dlg.SelectedConstructor.Invoke(new object[0]);
        }
        // The dialog is disposed whether or not a type was chosen, before any transaction is
        // opened.
        dlg.Dispose();

        // If the dialog was cancelled, item stays null, so no transaction is created and the
        // toolbar is unchanged.
        if (item != null)
        {
            this.Item(item, MiscStrings.AddControlHost);
        }
    }
    #endregion

    /// <summary>
    /// Opens the floatie form for the toolbar, anchored to the clicked popup item.
    /// </summary>
    void Button_Other_Click(object sender, EventArgs e)
    {
        // sender is cast with as, so a sender that is not a ToolStripItem is passed on as null.
        // The form is given a ComponentFloatie built for this toolbar.
        this.behavior.RibbonHost.ShowFloatieForm(this.popup, sender as ToolStripItem, new ComponentFloatie(this._toolBar));
    }//end click
}//end class

#endregion
#region ConfigToolBarFloatieProvider

/// <summary>
/// Floatie provider for a RibbonConfigToolBar. It is the same design as
/// BottomToolBarFloatieProvider, but takes its glyph from behavior.ToolBarGlyph and its anchor from
/// the config toolbar's grip.
/// </summary>
class ConfigToolBarFloatieProvider : RibbonFloatieActions
{
    /// <summary>
    /// The config toolbar this provider serves. It is set once in the constructor, and every other
    /// member reads it.
    /// </summary>
    RibbonConfigToolBar _toolBar;
    /// <summary>
    /// Descriptor of the config toolbar's Items property, found in Attach and used by every Add
    /// operation. It is null until Attach has run.
    /// </summary>
    PropertyDescriptor _propertyItems;

    internal ConfigToolBarFloatieProvider(RibbonConfigToolBar ribbonConfigToolBar)
    {
        // As in the bottom toolbar provider, the toolbar's element is made not hit-testable at
        // construction.
        this._toolBar = ribbonConfigToolBar;
        ((Element)this._toolBar.XRibbonElement).HitTestable = false;
    }

    /// <summary>
    /// The same element whose HitTestable flag the constructor cleared.
    /// </summary>
    internal override Element Element
    {
        get { return this._toolBar.XRibbonElement; }
    }

    /// <summary>
    /// Copy, paste and delete are all refused for the config toolbar.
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
        RibbonConfigToolBarGlyph glyph = this.behavior.ToolBarGlyph;
        // True only when the toolbar glyph exists, the toolbar is not disposed, the glyph belongs
        // to this config toolbar, the behavior contains it and the cursor is over the glyph. These
        // are checked left to right and stop at the first failure.
        return glyph != null && !this._toolBar.IsDisposed && glyph.ConfigToolBar == this._toolBar && this.behavior.ContainsItem(this._toolBar) && this.behavior.IsCursorOverGlyph(glyph);
    }

    internal override Point GetFloatiePosition()
    {
        // Uses the config toolbar's grip rectangle as the anchor.
        Rectangle rectangle = this.behavior.GetConfigToolBarGrip(this._toolBar, false);
        // The anchor is the grip's left edge at its bottom, converted from DesignView client
        // coordinates to screen coordinates.
        return ((Control)this.behavior.DesignView).PointToScreen(new Point(rectangle.X, rectangle.Y + rectangle.Height));
    }

    internal override void CreateFloatie()
    {
        // The popup and its help handler come first, then the actions button, whose drop-down
        // receives the entries.
        popup = new PopupFloatie(this);
        popup.HelpVisibleChanged += new EventHandler(this.OnHelpVisibleChanged);
        this.CreateActionsButton();

        // The entries and their order match the bottom toolbar provider's menu exactly.
        ToolStripMenuItem add_button = new ToolStripMenuItem();
        add_button.Image = ImageUtil.RibbonButton;
        add_button.Click += new EventHandler(this.Item_Button_Click);
        add_button.Text = MiscStrings.AddButton;
        actionsButton.DropDown.Items.Add(add_button);

        ToolStripMenuItem add_checkbox = new ToolStripMenuItem();
        add_checkbox.Image = ImageUtil.RibbonCheckBox;
        add_checkbox.Click += new EventHandler(this.Item_CheckBox_Click);
        add_checkbox.Text = MiscStrings.AddCheckBox;
        actionsButton.DropDown.Items.Add(add_checkbox);

        ToolStripMenuItem add_radiobutton = new ToolStripMenuItem();
        add_radiobutton.Image = ImageUtil.RibbonRadioButton;
        add_radiobutton.Click += new EventHandler(this.Item_RadioButton_Click);
        add_radiobutton.Text = MiscStrings.AddRadioButton;
        actionsButton.DropDown.Items.Add(add_radiobutton);

        ToolStripMenuItem add_colorpicker = new ToolStripMenuItem();
        add_colorpicker.Image = ImageUtil.RibbonColorPicker;
        add_colorpicker.Click += new EventHandler(this.Item_ColorPicker_Click);
        add_colorpicker.Text = MiscStrings.AddColorPicker;
        actionsButton.DropDown.Items.Add(add_colorpicker);

        ToolStripMenuItem add_combobox = new ToolStripMenuItem();
        add_combobox.Image = ImageUtil.RibbonComboBox;
        add_combobox.Click += new EventHandler(this.Item_ComboBox_Click);
        add_combobox.Text = MiscStrings.AddComboBox;
        actionsButton.DropDown.Items.Add(add_combobox);

        ToolStripMenuItem add_datepicker = new ToolStripMenuItem();
        add_datepicker.Image = ImageUtil.RibbonDatePicker;
        add_datepicker.Click += new EventHandler(this.Item_DatePicker_Click);
        add_datepicker.Text = MiscStrings.AddDatePicker;
        actionsButton.DropDown.Items.Add(add_datepicker);

        ToolStripMenuItem add_fontcombobox = new ToolStripMenuItem();
        // The font combo box entry reuses the plain combo box image.
        add_fontcombobox.Image = ImageUtil.RibbonComboBox;
        add_fontcombobox.Click += new EventHandler(this.Item_FontComboBox_Click);
        add_fontcombobox.Text = MiscStrings.AddFontComboBox;
        actionsButton.DropDown.Items.Add(add_fontcombobox);

        ToolStripMenuItem add_gallery = new ToolStripMenuItem();
        add_gallery.Image = ImageUtil.RibbonGallery;
        add_gallery.Click += new EventHandler(this.Item_Gallery_Click);
        add_gallery.Text = MiscStrings.AddGallery;
        actionsButton.DropDown.Items.Add(add_gallery);

        ToolStripMenuItem add_label = new ToolStripMenuItem();
        add_label.Image = ImageUtil.RibbonLabel;
        add_label.Click += new EventHandler(this.Item_Label_Click);
        add_label.Text = MiscStrings.AddLabel;
        actionsButton.DropDown.Items.Add(add_label);

        ToolStripMenuItem add_menu = new ToolStripMenuItem();
        add_menu.Image = ImageUtil.RibbonMenu;
        add_menu.Click += new EventHandler(this.Item_Menu_Click);
        add_menu.Text = MiscStrings.AddMenu;
        actionsButton.DropDown.Items.Add(add_menu);

        ToolStripMenuItem add_numericbox = new ToolStripMenuItem();
        add_numericbox.Image = ImageUtil.RibbonNumericBox;
        add_numericbox.Click += new EventHandler(this.Item_NumericBox_Click);
        add_numericbox.Text = MiscStrings.AddNumericBox;
        actionsButton.DropDown.Items.Add(add_numericbox);

        ToolStripMenuItem add_progressbar = new ToolStripMenuItem();
        add_progressbar.Image = ImageUtil.RibbonProgressBar;
        add_progressbar.Click += new EventHandler(this.Item_ProgressBar_Click);
        add_progressbar.Text = MiscStrings.AddProgressBar;
        actionsButton.DropDown.Items.Add(add_progressbar);

        ToolStripMenuItem add_seperator = new ToolStripMenuItem();
        add_seperator.Image = ImageUtil.RibbonSeparator;
        add_seperator.Click += new EventHandler(this.Item_Separator_Click);
        add_seperator.Text = MiscStrings.AddSeparator;
        actionsButton.DropDown.Items.Add(add_seperator);

        ToolStripMenuItem add_splitbutton = new ToolStripMenuItem();
        add_splitbutton.Image = ImageUtil.RibbonSplitButton;
        add_splitbutton.Click += new EventHandler(this.Item_SplitButton_Click);
        add_splitbutton.Text = MiscStrings.AddSplitButton;
        actionsButton.DropDown.Items.Add(add_splitbutton);

        ToolStripMenuItem add_textbox = new ToolStripMenuItem();
        add_textbox.Image = ImageUtil.RibbonTextBox;
        add_textbox.Click += new EventHandler(this.Item_TextBox_Click);
        add_textbox.Text = MiscStrings.AddTextBox;
        actionsButton.DropDown.Items.Add(add_textbox);

        ToolStripMenuItem add_timepicker = new ToolStripMenuItem();
        add_timepicker.Image = ImageUtil.RibbonTimePicker;
        add_timepicker.Click += new EventHandler(this.Item_TimePicker_Click);
        add_timepicker.Text = MiscStrings.AddTimePicker;
        actionsButton.DropDown.Items.Add(add_timepicker);

        ToolStripMenuItem add_togglebutton = new ToolStripMenuItem();
        add_togglebutton.Image = ImageUtil.RibbonToggleButton;
        add_togglebutton.Click += new EventHandler(this.Item_ToggleButton_Click);
        add_togglebutton.Text = MiscStrings.AddToggleButton;
        actionsButton.DropDown.Items.Add(add_togglebutton);

        ToolStripMenuItem add_trackbar = new ToolStripMenuItem();
        add_trackbar.Image = ImageUtil.RibbonTrackBar;
        add_trackbar.Click += new EventHandler(this.Item_TrackBar_Click);
        add_trackbar.Text = MiscStrings.AddTrackBar;
        actionsButton.DropDown.Items.Add(add_trackbar);

        ToolStripMenuItem add_controlhost = new ToolStripMenuItem();
        add_controlhost.Image = ImageUtil.RibbonControlHost;
        add_controlhost.Click += new EventHandler(this.Item_ControlHost_Click);
        add_controlhost.Text = MiscStrings.AddControlHost;
        actionsButton.DropDown.Items.Add(add_controlhost);

        //Other button
        ToolStripButton other = new ToolStripButton();
        // A popup-level button, outside the drop-down, opens misc settings.
        other.Image = ImageUtil.FloatieMisc;
        other.Click += new EventHandler(this.Button_Other_Click);
        other.ToolTipText = MiscStrings.MiscSettings;
        popup.Items.Add(other);
    }

    internal override void Attach(RibbonDesignHelper helper)
    {
        // The base class is attached first, then the Items descriptor is looked up through
        // behavior.
        base.Attach(helper);

        this._propertyItems = this.behavior.FindProperty(this._toolBar, "Items");
    }
    #region Item_Click
    /// <summary>
    /// Same transactional add as the bottom toolbar provider. A refused NotifyChanging disposes the
    /// new item and cancels the transaction; otherwise the item is added, the change is reported,
    /// the transaction is committed and the selection is cleared.
    /// </summary>
    private void Item(RibbonItem newItem, string desc)
    {
        DesignerTransaction transaction = this.behavior.DesignerHost.CreateTransaction(desc);

        //Initialize
        newItem.InitializeNew(this._toolBar.Items);
        // The item was already initialized against Items; on refusal it is disposed without ever
        // being added.
        if (!this.behavior.NotifyChanging(this._toolBar, this._propertyItems))
        {
            newItem.Dispose();
            transaction.Cancel();
            return;
        }

        // The add falls between NotifyChanging and NotifyChanged.
        this._toolBar.Items.Add(newItem);

        this.behavior.NotifyChanged(this._toolBar, this._propertyItems);

        // Commit comes only after NotifyChanged.
        transaction.Commit();

        this.behavior.ClearSelection();
    }

    /// <summary>
    /// Each handler passes a new item and its menu text to Item.
    /// </summary>
    void Item_Button_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonButton(),
            MiscStrings.AddButton);
    }

    void Item_CheckBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonCheckBox(),
            MiscStrings.AddCheckBox);
    }

    void Item_RadioButton_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonRadioButton(),
            MiscStrings.AddRadioButton);
    }

    void Item_ColorPicker_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonColorPicker(),
            MiscStrings.AddColorPicker);
    }

    void Item_ComboBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonComboBox(),
            MiscStrings.AddComboBox);
    }

    void Item_DatePicker_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonDatePicker(),
            MiscStrings.AddDatePicker);
    }

    void Item_FontComboBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonFontComboBox(),
            MiscStrings.AddFontComboBox);
    }

    void Item_Gallery_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonGallery(),
            MiscStrings.AddGallery);
    }

    void Item_Label_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonLabel(),
            MiscStrings.AddLabel);
    }

    void Item_Menu_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonMenu(),
            MiscStrings.AddMenu);
    }

    void Item_NumericBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonNumericBox(),
            MiscStrings.AddNumericBox);
    }

    void Item_ProgressBar_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonProgressBar(),
            MiscStrings.AddProgressBar);
    }

    void Item_Separator_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonSeparator(),
            MiscStrings.AddSeparator);
    }

    void Item_SplitButton_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonSplitButton(),
            MiscStrings.AddSplitButton);
    }

    void Item_TextBox_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonTextBox(),
            MiscStrings.AddTextBox);
    }

    void Item_TimePicker_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonTimePicker(),
            MiscStrings.AddTimePicker);
    }

    void Item_ToggleButton_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonToggleButton(),
            MiscStrings.AddToggleButton);
    }

    void Item_TrackBar_Click(object sender, EventArgs e)
    {
        this.Item(
            new RibbonTrackBar(),
            MiscStrings.AddTrackBar);
    }

    /// <summary>
    /// The control-host entry picks a type in a dialog and adds an instance only if the user
    /// confirms.
    /// </summary>
    void Item_ControlHost_Click(object sender, EventArgs e)
    {
        ControlHostPickerDialog dlg = new ControlHostPickerDialog(this.behavior.DesignerHost, true);
        RibbonItem item = null;
        if (dlg.ShowDialog() == DialogResult.OK)
        {
            // The chosen type's parameterless constructor builds the item.
            item = (RibbonItem)dlg.SelectedConstructor.Invoke(new object[0]);
        }
        // The dialog is disposed on both outcomes.
        dlg.Dispose();

        // If the dialog was cancelled, no transaction is opened.
        if (item != null)
        {
            this.Item(item, MiscStrings.AddControlHost);
        }
    }
    #endregion

    void Button_Other_Click(object sender, EventArgs e)
    {
        // Opens the floatie form for the config toolbar, anchored to the clicked item, or to null
        // when sender is not a ToolStripItem.
        this.behavior.RibbonHost.ShowFloatieForm(this.popup, sender as ToolStripItem, new ComponentFloatie(this._toolBar));
    }//end click
}//end class
#endregion
