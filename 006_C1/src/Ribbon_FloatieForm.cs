/*
 * Three in-place property editors, each a FloatieForm subclass, for ribbon components and items.
 * Each one overrides PopulateProperties to copy the target's current values into its controls, and
 * its control event handlers write user edits back. ColorFloatieEditor writes through the base
 * SetPropertyValue helpers, and the other two write through PropertyDescriptor objects.
 * ColorFloatieEditor and ComboTextFloatie raise an _isLoading flag while populating, so change
 * events raised by that loading are not written back. TextSettingsFloatie instead marks text edits
 * as pending and commits all four values together on Enter, on validation or when the form
 * deactivates.
 */
using C1.Win.Ribbon;
using static C1.Win.Ribbon.Localization.DesignStrings;
using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Edits one "Color" property as a drop-down list in which the selected index is the stored value,
/// so the item order must match the property's values.
/// </summary>
internal class ColorFloatieEditor : FloatieForm
{
    /// <summary>
    /// True only while PopulateProperties runs, so that the selection it sets is not written
    /// straight back as a user edit.
    /// </summary>
    private bool _isLoading;
    private IContainer components;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cbContextualColor;

    public ColorFloatieEditor()
    {
        this.InitializeComponent();

        // InitializeComponent gives label1 no text, so the localized text is assigned here.
        label1.Text = MiscStrings.ColorScheme;
    }

    public ColorFloatieEditor(Component c)
        : this()
    {
        // Stored before the early return, so every component becomes the target, including a
        // MellaRa.
        targetComponent = c;
        // A MellaRa component gets no list items from this constructor.
        if (c is MellaRa)
        {
            return;
        }
        // The seven names take indices 0 to 6, and the index, not the text, is what the property
        // stores.
        this.cbContextualColor.Items.AddRange(new object[] { "Blue", "Cyan", "Green", "Orange", "Red", "Violet", "Yellow" });
    }

    internal override void UpdateCaption()
    {
        captionLabel.Text = MiscStrings.ContextualColor;
    }

    protected override void PopulateProperties()
    {
        _isLoading = true;
        // The property value becomes the selected index directly; for example, 3 selects "Orange".
        this.cbContextualColor.SelectedIndex = (int)GetPropertyValue("Color");           
        _isLoading = false;
    }

    protected override bool IsResetAvailable()
    {
        return this.CanResetProperty("Color");
    }

    protected override void ResetProperties()
    {
        this.ResetProperty("Color");
    }

    /// <summary>
    /// The handler keeps the control's designer Name, cbRibbonStyle, and is wired to
    /// cbContextualColor in InitializeComponent.
    /// </summary>
    private void cbRibbonStyle_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Ignores selection changes made by PopulateProperties.
        if (_isLoading == true) return;

        SetPropertyValue("Color", this.cbContextualColor.SelectedIndex);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.cbContextualColor = new System.Windows.Forms.ComboBox();
        this.label1 = new System.Windows.Forms.Label();
        this.captionPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // captionPanel
        // 
        this.captionPanel.Size = new System.Drawing.Size(256, 19);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.groupBox1);
        this.contentPanel.Size = new System.Drawing.Size(256, 76);
        this.contentPanel.TabIndex = 0;
        this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
        this.contentPanel.Controls.SetChildIndex(this.groupBox1, 0);
        // 
        // resetLink
        // 
        this.resetLink.Location = new System.Drawing.Point(3, 112);
        this.resetLink.Visible = false;
        // 
        // captionLabel
        // 
        this.captionLabel.Size = new System.Drawing.Size(238, 15);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.cbContextualColor);
        this.groupBox1.Controls.Add(this.label1);
        this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.groupBox1.Location = new System.Drawing.Point(11, 6);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(231, 57);
        this.groupBox1.TabIndex = 1;
        this.groupBox1.TabStop = false;
        // 
        // cbContextualColor
        // 
        this.cbContextualColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbContextualColor.Location = new System.Drawing.Point(90, 20);
        this.cbContextualColor.Name = "cbRibbonStyle";
        this.cbContextualColor.Size = new System.Drawing.Size(128, 21);
        this.cbContextualColor.TabIndex = 4;
        this.cbContextualColor.SelectedIndexChanged += new System.EventHandler(this.cbRibbonStyle_SelectedIndexChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(8, 23);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(76, 13);
        this.label1.TabIndex = 3;            
        // 
        // ColorsFloatieForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(256, 95);
        this.Name = "ColorsFloatieForm";
        this.captionPanel.ResumeLayout(false);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion
}

/// <summary>
/// Edits the text area width, text alignment, maximum length, editable drop-down style and enabled
/// state of a ribbon item through property descriptors.
/// </summary>
internal class ComboTextFloatie : FloatieForm
{
    /// <summary>
    /// The edited item, set by the second constructor; AttachOwner and every handler depend on it.
    /// </summary>
    private RibbonItem _riRibbonItem;
    private PropertyDescriptor _pdWidth;
    private PropertyDescriptor _pdTextAlign;
    private PropertyDescriptor _pdMaxLength;
    /// <summary>
    /// Stays null for a RibbonTextBox, and PopulateProperties and chkEditable_CheckedChanged both
    /// check for that.
    /// </summary>
    private PropertyDescriptor _pdDropDownStyle;
    private PropertyDescriptor _pdEnabled;
    private bool _isLoading;
    private IContainer components;
    private System.Windows.Forms.GroupBox group;
    private System.Windows.Forms.Label lblTextAreaWidth;
    private System.Windows.Forms.NumericUpDown numTextAreaWidth;
    private System.Windows.Forms.Label lblAlignment;
    private System.Windows.Forms.ComboBox cbAlignment;
    private System.Windows.Forms.Label labelMaxLength;
    private System.Windows.Forms.NumericUpDown numMaxLength;
    private System.Windows.Forms.CheckBox chkEditable;
    private System.Windows.Forms.CheckBox chkEnabled;

    public ComboTextFloatie():base()
    {
        this.InitializeComponent();

        // The chkEnabled caption is not localized here and keeps the fixed "Enabled" text set in
        // InitializeComponent.
        captionLabel.Text = MiscStrings.Miscellaneous;
        this.group.Text = MiscStrings.Properties;            

        this.lblTextAreaWidth.Text = MiscStrings.TextAreaWidth;
        this.lblAlignment.Text = MiscStrings.HorizontalAlignment;
        this.labelMaxLength.Text = MiscStrings.MaxTextLength;
        this.chkEditable.Text = MiscStrings.Editable;
    }

    public ComboTextFloatie(RibbonItem ribbonItem) : this()
    {
        _riRibbonItem = ribbonItem;
    }

    /// <summary>
    /// Resolves every descriptor before calling base.AttachOwner, and PopulateProperties and the
    /// handlers read them without null checks, except for the drop-down style.
    /// </summary>
    internal override void AttachOwner(RibbonDesignHelper host)
    {
        _pdWidth = host.FindProperty(_riRibbonItem, "TextAreaWidth");
        _pdTextAlign = host.FindProperty(_riRibbonItem, "TextAlign");
        _pdMaxLength = host.FindProperty(_riRibbonItem, "MaxLength");
        // A RibbonTextBox has no drop-down style, so its descriptor is not looked up and the
        // Editable check box is hidden.
        if (!(_riRibbonItem is RibbonTextBox))
        {
            _pdDropDownStyle = host.FindProperty(_riRibbonItem, "DropDownStyle");
        }
        else
        {
            this.chkEditable.Visible = false;
        }
        _pdEnabled = host.FindProperty(_riRibbonItem, "Enabled");
        base.AttachOwner(host);
    }

    protected override void PopulateProperties()
    {
        // Every control assignment below raises a change event, and this flag makes those handlers
        // return early.
        _isLoading = true;

        //Width
        this.numTextAreaWidth.Value = (int)_pdWidth.GetValue(_riRibbonItem);
        //Align
        switch ((HorizontalAlignment)_pdTextAlign.GetValue(_riRibbonItem))
        {
            // Indices follow the list order Left, Right, Center from InitializeComponent, not the
            // enum order, so Right is 1 and Center is 2.
            case HorizontalAlignment.Left:
                cbAlignment.SelectedIndex = 0;
                break;
            case HorizontalAlignment.Right:
                cbAlignment.SelectedIndex = 1;
                break;
            case HorizontalAlignment.Center:
                cbAlignment.SelectedIndex = 2;
                break;
        }

        //Length
        this.numMaxLength.Value = (int)_pdMaxLength.GetValue(_riRibbonItem);

        //DropDownStyle
        if (_pdDropDownStyle != null)
            this.chkEditable.Checked = ((RibbonComboBoxStyle)_pdDropDownStyle.GetValue(_riRibbonItem)) == RibbonComboBoxStyle.DropDown;

        //Enabled
        this.chkEnabled.Checked = (bool)_pdEnabled.GetValue(_riRibbonItem);

        // Cleared only after every control is set, so none of the assignments is treated as an
        // edit.
        _isLoading = false;
    }               

    private void numTextAreaWidth_ValueChanged(object sender, EventArgs e)
    {
        if (_isLoading) return;

        // The control limits values to 2 through 10000 in steps of 2, and the decimal is cast to
        // int for the property.
        _pdWidth.SetValue(_riRibbonItem, (int)numTextAreaWidth.Value);
    }

    private void cbAlignment_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_isLoading) return;

        System.Windows.Forms.HorizontalAlignment align;
        // Reverses the mapping used in PopulateProperties; the default branch handles index 2 and
        // any other index as Center.
        switch (cbAlignment.SelectedIndex)
        {
            case 0:
                align = System.Windows.Forms.HorizontalAlignment.Left;
                break;
            case 1:
                align = System.Windows.Forms.HorizontalAlignment.Right;
                break;
            default:
                align = System.Windows.Forms.HorizontalAlignment.Center;
                break;
        }
        _pdTextAlign.SetValue(_riRibbonItem, align);
    }

    private void numMaxLength_ValueChanged(object sender, EventArgs e)
    {
        if (_isLoading) return;

        _pdMaxLength.SetValue(_riRibbonItem, (int)numMaxLength.Value);
    }

    /// <summary>
    /// Checked means editable, stored as DropDown, and unchecked stores DropDownList; for a text
    /// box nothing is written.
    /// </summary>
    private void chkEditable_CheckedChanged(object sender, EventArgs e)
    {
        if (_isLoading) return;

        if (_pdDropDownStyle != null)
            _pdDropDownStyle.SetValue(_riRibbonItem, (chkEditable.Checked) ? RibbonComboBoxStyle.DropDown : RibbonComboBoxStyle.DropDownList);
    }

    private void chkEnabled_CheckedChanged(object sender, EventArgs e)
    {
        if (_isLoading) return;

        // Writes the check state straight to the item's Enabled property.
        _pdEnabled.SetValue(_riRibbonItem, chkEnabled.Checked);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.group = new System.Windows.Forms.GroupBox();
        this.lblTextAreaWidth = new System.Windows.Forms.Label();
        this.numTextAreaWidth = new System.Windows.Forms.NumericUpDown();
        this.lblAlignment = new System.Windows.Forms.Label();
        this.cbAlignment = new System.Windows.Forms.ComboBox();
        this.labelMaxLength = new System.Windows.Forms.Label();
        this.numMaxLength = new System.Windows.Forms.NumericUpDown();
        this.chkEditable = new System.Windows.Forms.CheckBox();
        this.chkEnabled = new System.Windows.Forms.CheckBox();
        this.captionPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.group.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextAreaWidth)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numMaxLength)).BeginInit();
        this.SuspendLayout();
        // 
        // captionPanel
        // 
        this.captionPanel.Size = new System.Drawing.Size(310, 19);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.group);
        this.contentPanel.Size = new System.Drawing.Size(310, 144);
        this.contentPanel.TabIndex = 0;
        this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
        this.contentPanel.Controls.SetChildIndex(this.group, 0);
        // 
        // resetLink
        // 
        this.resetLink.Visible = false;
        // 
        // captionLabel
        // 
        this.captionLabel.Size = new System.Drawing.Size(292, 15);
        this.captionLabel.TabIndex = 0;
        // 
        // group
        // 
        this.group.Controls.Add(this.lblTextAreaWidth);
        this.group.Controls.Add(this.numTextAreaWidth);
        this.group.Controls.Add(this.lblAlignment);
        this.group.Controls.Add(this.cbAlignment);
        this.group.Controls.Add(this.labelMaxLength);
        this.group.Controls.Add(this.numMaxLength);
        this.group.Controls.Add(this.chkEditable);
        this.group.Controls.Add(this.chkEnabled);
        this.group.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.group.Location = new System.Drawing.Point(12, 6);
        this.group.Name = "groupBox1";
        this.group.Size = new System.Drawing.Size(284, 124);
        this.group.TabIndex = 0;
        this.group.TabStop = false;
        // 
        // labelTextAreaWidth
        // 
        this.lblTextAreaWidth.AutoSize = true;
        this.lblTextAreaWidth.Location = new System.Drawing.Point(11, 17);
        this.lblTextAreaWidth.Name = "labelTextAreaWidth";
        this.lblTextAreaWidth.Size = new System.Drawing.Size(0, 13);
        this.lblTextAreaWidth.TabIndex = 0;
        // 
        // numTextAreaWidth
        // 
        this.numTextAreaWidth.Increment = new decimal(new int[] {
        2,
        0,
        0,
        0});
        this.numTextAreaWidth.Location = new System.Drawing.Point(14, 33);
        this.numTextAreaWidth.Maximum = new decimal(new int[] {
        10000,
        0,
        0,
        0});
        this.numTextAreaWidth.Minimum = new decimal(new int[] {
        2,
        0,
        0,
        0});
        this.numTextAreaWidth.Name = "numTextAreaWidth";
        this.numTextAreaWidth.Size = new System.Drawing.Size(121, 21);
        this.numTextAreaWidth.TabIndex = 1;
        this.numTextAreaWidth.Value = new decimal(new int[] {
        2,
        0,
        0,
        0});
        this.numTextAreaWidth.ValueChanged += new System.EventHandler(this.numTextAreaWidth_ValueChanged);
        // 
        // labelAlignment
        // 
        this.lblAlignment.AutoSize = true;
        this.lblAlignment.Location = new System.Drawing.Point(147, 17);
        this.lblAlignment.Name = "labelAlignment";
        this.lblAlignment.Size = new System.Drawing.Size(0, 13);
        this.lblAlignment.TabIndex = 2;
        // 
        // cbAlignment
        // 
        this.cbAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbAlignment.FormattingEnabled = true;
        this.cbAlignment.Items.AddRange(new object[] {
        "Left",
        "Right",
        "Center"});
        this.cbAlignment.Location = new System.Drawing.Point(150, 33);
        this.cbAlignment.Name = "cbAlignment";
        this.cbAlignment.Size = new System.Drawing.Size(121, 21);
        this.cbAlignment.TabIndex = 3;
        this.cbAlignment.SelectedIndexChanged += new System.EventHandler(this.cbAlignment_SelectedIndexChanged);
        // 
        // labelMaxLength
        // 
        this.labelMaxLength.AutoSize = true;
        this.labelMaxLength.Location = new System.Drawing.Point(11, 69);
        this.labelMaxLength.Name = "labelMaxLength";
        this.labelMaxLength.Size = new System.Drawing.Size(0, 13);
        this.labelMaxLength.TabIndex = 4;
        // 
        // numMaxLength
        // 
        this.numMaxLength.Location = new System.Drawing.Point(14, 85);
        this.numMaxLength.Maximum = new decimal(new int[] {
        32767,
        0,
        0,
        0});
        this.numMaxLength.Name = "numMaxLength";
        this.numMaxLength.Size = new System.Drawing.Size(121, 21);
        this.numMaxLength.TabIndex = 5;
        this.numMaxLength.ValueChanged += new System.EventHandler(this.numMaxLength_ValueChanged);
        // 
        // chkEditable
        // 
        this.chkEditable.AutoSize = true;
        this.chkEditable.Location = new System.Drawing.Point(150, 69);
        this.chkEditable.Name = "chkEditable";
        this.chkEditable.Size = new System.Drawing.Size(15, 14);
        this.chkEditable.TabIndex = 6;
        this.chkEditable.UseVisualStyleBackColor = true;
        this.chkEditable.CheckedChanged += new System.EventHandler(this.chkEditable_CheckedChanged);
        // 
        // chkEnabled
        // 
        this.chkEnabled.AutoSize = true;
        this.chkEnabled.Location = new System.Drawing.Point(150, 92);
        this.chkEnabled.Name = "chkEnabled";
        this.chkEnabled.Size = new System.Drawing.Size(64, 17);
        this.chkEnabled.TabIndex = 7;
        this.chkEnabled.Text = "Enabled";
        this.chkEnabled.UseVisualStyleBackColor = true;
        this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
        // 
        // EditMiscFloatieForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(310, 163);
        this.Name = "ComboEditMiscFloatieForm";
        this.captionPanel.ResumeLayout(false);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.group.ResumeLayout(false);
        this.group.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numTextAreaWidth)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numMaxLength)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion
}

/// <summary>
/// Edits the Label, Text, ToolTip and CueBanner strings of a ribbon item, and writes them back as a
/// batch instead of on each keystroke.
/// </summary>
internal class TextSettingsFloatie:FloatieForm
{
    private RibbonItem _riRibbonItem;
    /// <summary>
    /// Set by any text change in the four boxes and cleared by PopulateProperties and
    /// SetProperties, so it means there are edits not yet committed.
    /// </summary>
    private bool _textIsModified;
    private IContainer components;
    private System.Windows.Forms.GroupBox group;
    private System.Windows.Forms.Label labelLabel;
    private System.Windows.Forms.TextBox txtItemLabel;
    private System.Windows.Forms.Label labelText;
    private System.Windows.Forms.TextBox txtItemText;
    private System.Windows.Forms.Label labelToolTip;
    private System.Windows.Forms.TextBox txtItemToolTip;
    private System.Windows.Forms.Label labelCue;
    private System.Windows.Forms.TextBox txtItemCue;

    public TextSettingsFloatie():base()
    {
        InitializeComponent();

        captionLabel.Text = MiscStrings.TextSettings;
        this.labelLabel.Text = MiscStrings.LabelColon;
        this.labelText.Text = MiscStrings.TextColon;
        this.labelToolTip.Text = MiscStrings.ToolTipColon;
        this.labelCue.Text = MiscStrings.CueBannerColon;
    }

    public TextSettingsFloatie(RibbonItem ribbonItem):this()
    {
        _riRibbonItem = ribbonItem;
    }

    protected override void PopulateProperties()
    {
        // Each supported item type is read through its own cast; for any other type the label,
        // text and cue boxes keep their previous contents.
        if (_riRibbonItem is RibbonComboBox)
        {
            RibbonComboBox combo = (RibbonComboBox)_riRibbonItem;
            txtItemLabel.Text = combo.Label;
            txtItemText.Text = combo.Text;
            txtItemCue.Text = combo.CueBanner;
        }
        else if (_riRibbonItem is RibbonDatePicker)
        {
            RibbonDatePicker dp = (RibbonDatePicker)_riRibbonItem;
            txtItemLabel.Text = dp.Label;
            txtItemText.Text = dp.Text;
            txtItemCue.Text = dp.CueBanner;
        }
        else if (_riRibbonItem is RibbonNumericBox)
        {
            RibbonNumericBox nu = (RibbonNumericBox)_riRibbonItem;
            txtItemLabel.Text = nu.Label;
            txtItemText.Text = nu.Text;
            txtItemCue.Text = nu.CueBanner;
        }
        else if (_riRibbonItem is RibbonTextBox)
        {
            RibbonTextBox t = (RibbonTextBox)_riRibbonItem;
            txtItemLabel.Text = t.Label;
            txtItemText.Text = t.Text;
            txtItemCue.Text = t.CueBanner;
        }
        else if (_riRibbonItem is RibbonTimePicker)
        {
            RibbonTimePicker tp = (RibbonTimePicker)_riRibbonItem;
            txtItemLabel.Text = tp.Label;
            txtItemText.Text = tp.Text;
            txtItemCue.Text = tp.CueBanner;
        }
        // ToolTip is read from the RibbonItem base type, so it is loaded for every item.
        txtItemToolTip.Text = _riRibbonItem.ToolTip;
        // The Text assignments above raised TextChanged and set the flag, so it is reset to keep
        // plain loading from counting as an edit.
        _textIsModified = false;
    }

    /// <summary>
    /// Commits pending edits when the floatie loses activation, before the base handling runs.
    /// </summary>
    protected override void OnDeactivate(System.EventArgs e)
    {
        if (_textIsModified)
        {
            SetProperties();
        }
        base.OnDeactivate(e);
    }

    /// <summary>
    /// Validated fires when focus leaves one of the boxes, which commits all four values, not only
    /// the one that changed.
    /// </summary>
    private void txt_Validated(object sender, System.EventArgs e)
    {
        if (_textIsModified)
            SetProperties();
    }

    private void txt_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Enter commits pending edits, and marking the key handled stops the text box from
        // handling the carriage return itself.
        if (_textIsModified && e.KeyChar == '\r')
        {
            SetProperties();
            e.Handled = true;
        }
    }

    private void txt_TextChanged(object sender, System.EventArgs e)
    {
        _textIsModified = true;
    }

    private void SetProperties()
    {
        // The flag is cleared before any write, so a second trigger during the writes finds
        // nothing pending.
        _textIsModified = false;

        PropertyDescriptor pd = DesignerUtils.FindProperty(_riRibbonItem, "Label");
        // Only the Label write is guarded; when it throws InvalidOperationException, the host
        // shows the error and Text, ToolTip and CueBanner are left unwritten.
        try
        {
            pd.SetValue(_riRibbonItem, txtItemLabel.Text);
        }
        catch (InvalidOperationException ex)
        {
            floatieOwner.RibbonHost.ShowError(ex);
            return;
        }

        pd = DesignerUtils.FindProperty(_riRibbonItem, "Text");
        pd.SetValue(_riRibbonItem, txtItemText.Text);

        pd = DesignerUtils.FindProperty(_riRibbonItem, "ToolTip");
        pd.SetValue(_riRibbonItem, txtItemToolTip.Text);

        pd = DesignerUtils.FindProperty(_riRibbonItem, "CueBanner");
        // A CueBanner descriptor may not be found for the item, so it is written only when the
        // lookup returns one.
        if (pd != null)
        {
            pd.SetValue(_riRibbonItem, txtItemCue.Text);
        }


    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.group = new System.Windows.Forms.GroupBox();
        this.labelLabel = new System.Windows.Forms.Label();
        this.txtItemLabel = new System.Windows.Forms.TextBox();
        this.labelText = new System.Windows.Forms.Label();
        this.txtItemText = new System.Windows.Forms.TextBox();
        this.labelToolTip = new System.Windows.Forms.Label();
        this.txtItemToolTip = new System.Windows.Forms.TextBox();
        this.labelCue = new System.Windows.Forms.Label();
        this.txtItemCue = new TextBox();
        this.captionPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.group.SuspendLayout();
        this.SuspendLayout();
        // 
        // captionPanel
        // 
        this.captionPanel.Size = new System.Drawing.Size(380, 19);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.group);
        this.contentPanel.Size = new System.Drawing.Size(380, 187);
        this.contentPanel.TabIndex = 0;
        this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
        this.contentPanel.Controls.SetChildIndex(this.group, 0);
        // 
        // resetLink
        // 
        this.resetLink.Visible = false;
        // 
        // captionLabel
        // 
        this.captionLabel.Size = new System.Drawing.Size(362, 15);
        this.captionLabel.TabIndex = 1;
        // 
        // group
        // 
        this.group.Controls.Add(this.labelLabel);
        this.group.Controls.Add(this.txtItemLabel);
        this.group.Controls.Add(this.labelText);
        this.group.Controls.Add(this.txtItemText);
        this.group.Controls.Add(this.labelToolTip);
        this.group.Controls.Add(this.txtItemToolTip);
        this.group.Controls.Add(this.labelCue);
        this.group.Controls.Add(this.txtItemCue);
        this.group.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.group.Location = new System.Drawing.Point(12, 6);
        this.group.Name = "groupBox1";
        this.group.Size = new System.Drawing.Size(355, 168);
        this.group.TabIndex = 1;
        this.group.TabStop = false;
        // 
        // labelLabel
        // 
        this.labelLabel.AutoSize = true;
        this.labelLabel.Location = new System.Drawing.Point(6, 21);
        this.labelLabel.Name = "labelLabel";
        this.labelLabel.Size = new System.Drawing.Size(33, 13);
        this.labelLabel.TabIndex = 0;
        // 
        // txtItemLabel
        // 
        this.txtItemLabel.Location = new System.Drawing.Point(74, 19);
        this.txtItemLabel.Name = "txtItemLabel";
        this.txtItemLabel.Size = new System.Drawing.Size(266, 21);
        this.txtItemLabel.TabIndex = 1;
        this.txtItemLabel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
        this.txtItemLabel.Validated += new System.EventHandler(this.txt_Validated);
        this.txtItemLabel.TextChanged += new System.EventHandler(this.txt_TextChanged);
        // 
        // labelText
        // 
        this.labelText.AutoSize = true;
        this.labelText.Location = new System.Drawing.Point(6, 59);
        this.labelText.Name = "labelText";
        this.labelText.Size = new System.Drawing.Size(64, 13);
        this.labelText.TabIndex = 2;
        // 
        // txtItemText
        // 
        this.txtItemText.Location = new System.Drawing.Point(74, 56);
        this.txtItemText.Name = "txtItemText";
        this.txtItemText.Size = new System.Drawing.Size(265, 21);
        this.txtItemText.TabIndex = 3;
        this.txtItemText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
        this.txtItemText.Validated += new System.EventHandler(this.txt_Validated);
        this.txtItemText.TextChanged += new System.EventHandler(this.txt_TextChanged);
        // 
        // labelToolTip
        // 
        this.labelToolTip.AutoSize = true;
        this.labelToolTip.Location = new System.Drawing.Point(6, 97);
        this.labelToolTip.Name = "labelToolTip";
        this.labelToolTip.Size = new System.Drawing.Size(45, 13);
        this.labelToolTip.TabIndex = 4;
        // 
        // txtItemToolTip
        // 
        this.txtItemToolTip.Location = new System.Drawing.Point(74, 94);
        this.txtItemToolTip.Name = "txtItemToolTip";
        this.txtItemToolTip.Size = new System.Drawing.Size(266, 21);
        this.txtItemToolTip.TabIndex = 5;
        this.txtItemToolTip.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
        this.txtItemToolTip.Validated += new System.EventHandler(this.txt_Validated);
        this.txtItemToolTip.TextChanged += new System.EventHandler(this.txt_TextChanged);
        // 
        // labelCue
        // 
        this.labelCue.AutoSize = true;
        this.labelCue.Location = new System.Drawing.Point(6, 135);
        this.labelCue.Name = "labelCue";
        this.labelCue.Size = new System.Drawing.Size(68, 13);
        this.labelCue.TabIndex = 6;
        // 
        // txtItemCue
        // 
        this.txtItemCue.Location = new System.Drawing.Point(74, 132);
        this.txtItemCue.Name = "txtItemCue";
        this.txtItemCue.Size = new System.Drawing.Size(266, 21);
        this.txtItemCue.TabIndex = 7;
        this.txtItemCue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_KeyPress);
        this.txtItemCue.Validated += new System.EventHandler(this.txt_Validated);
        this.txtItemCue.TextChanged += new System.EventHandler(this.txt_TextChanged);
        // 
        // TextFloatieForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(380, 206);
        this.Name = "TextFloatieForm";
        this.captionPanel.ResumeLayout(false);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.group.ResumeLayout(false);
        this.group.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion
}
