/*
 * Floating property editors for three kinds of ribbon item, each derived from FloatieForm and
 * bound to one item passed to its constructor. PopulateProperties copies the item's current values
 * into the controls. Edits go back to the item through a PropertyDescriptor from
 * DesignerUtils.GetProperty rather than by setting properties directly. Check boxes write on every
 * change. Text boxes only set a pending flag, which is flushed when Enter is pressed, when the box
 * raises Validated, or when the form deactivates.
 */
using System;
using System.Windows.Forms;

using C1.Win.Ribbon;
using static C1.Win.Ribbon.Localization.DesignStrings;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

#region Text floatie
/// <summary>
/// Edits the Text, Description and ToolTip of any RibbonItem, and writes all three back together
/// whenever pending edits are flushed.
/// </summary>
class TextFloatieForm : FloatieForm
{
    private RibbonItem _item;
    /// <summary>
    /// Set by any TextChanged and cleared by PopulateProperties and NotifyChanges; it is the only
    /// gate on writing back, so an unchanged form never touches the item.
    /// </summary>
    private bool _hasChanges;

    public TextFloatieForm()
    {
        InitializeComponent();

        this.captionLabel.Text = MiscStrings.TextSettings;
        this.labelText.Text = MiscStrings.TextColon;
        this.labelDescription.Text = MiscStrings.DescriptionColon;
        this.labelToolTip.Text = MiscStrings.ToolTipColon;
    }

    /// <summary>
    /// The item must be set before PopulateProperties runs; the parameterless constructor leaves it null.
    /// </summary>
    public TextFloatieForm(RibbonItem itm)
        : this()
    {
        _item = itm;
    }


    protected override void PopulateProperties()
    {
        // Text is read through a descriptor that may be null, in which case the Text box keeps
        // whatever it held; Description and ToolTip are read straight from the item.
        PropertyDescriptor pd = DesignerUtils.GetProperty(_item, "Text");

        if (pd != null)
        {
            this.txtItemText.Text = (string)pd.GetValue(_item);
        }

        this.txtItemDescription.Text = _item.Description;
        this.txtItemToolTip.Text = _item.ToolTip;

        // Assigning the three Text values above raises TextChanged and sets the flag, so it is
        // cleared here to keep loading from counting as an edit.
        _hasChanges = false;
    }

    /// <summary>
    /// Flushing before the base call saves typed text even when the user clicks away without
    /// pressing Enter or moving focus.
    /// </summary>
    protected override void OnDeactivate(EventArgs e)
    {
        if (_hasChanges)
        {
           NotifyChanges();
        }
        base.OnDeactivate(e);
    }

    /// <summary>
    /// Wired to Validated, not Leave, on all three boxes, so it runs after focus has moved on and
    /// validation has passed.
    /// </summary>
    private void txts_Leave(object sender, EventArgs e)
    {
        if (_hasChanges)
        {
            NotifyChanges();
        }
    }

    private void txts_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (_hasChanges)
        {
            // Only Enter commits, and only with edits pending; marking it handled keeps the
            // carriage return from reaching the single-line box.
            if (e.KeyChar == '\r')
            {
                NotifyChanges();
                e.Handled = true;
            }
        }
    }

    private void txts_TextChanged(object sender, EventArgs e)
    {
        _hasChanges = true;
    }

    /// <summary>
    /// Writes all three values even if only one box changed.
    /// </summary>
    private void NotifyChanges()
    {
        // The flag is cleared before any write, so a Validated or deactivate handler running
        // during the writes finds nothing pending.
        _hasChanges = false;

        PropertyDescriptor pd = DesignerUtils.GetProperty(_item, "Description");
        // Description is written first; if its setter throws InvalidOperationException, the error
        // is shown through the owner's host and Text and ToolTip are not written. Because the flag
        // is already clear, those edits are not retried on the next deactivate.
        try
        {
            pd.SetValue(_item, this.txtItemDescription.Text);
        }
        catch (InvalidOperationException exc)
        {
            floatieOwner.RibbonHost.ShowError(exc);
            return;
        }

        // Skipped when the item has no Text descriptor, matching the read in PopulateProperties.
        pd = DesignerUtils.GetProperty(_item, "Text");
        if (pd != null)
        {
            pd.SetValue(_item, this.txtItemText.Text);
        }

        pd = DesignerUtils.GetProperty(_item, "ToolTip");
        pd.SetValue(_item, this.txtItemToolTip.Text);
    }

    #region InitializeComponent and Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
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
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.labelText = new System.Windows.Forms.Label();
        this.txtItemText = new System.Windows.Forms.TextBox();
        this.labelDescription = new System.Windows.Forms.Label();
        this.txtItemDescription = new System.Windows.Forms.TextBox();
        this.labelToolTip = new System.Windows.Forms.Label();
        this.txtItemToolTip = new System.Windows.Forms.TextBox();
        this.captionPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.SuspendLayout();
        // 
        // captionPanel
        // 
        this.captionPanel.Size = new System.Drawing.Size(380, 19);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.groupBox2);
        this.contentPanel.Size = new System.Drawing.Size(380, 149);
        this.contentPanel.TabIndex = 0;
        this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
        this.contentPanel.Controls.SetChildIndex(this.groupBox2, 0);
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
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.labelText);
        this.groupBox2.Controls.Add(this.txtItemText);
        this.groupBox2.Controls.Add(this.labelDescription);
        this.groupBox2.Controls.Add(this.txtItemDescription);
        this.groupBox2.Controls.Add(this.labelToolTip);
        this.groupBox2.Controls.Add(this.txtItemToolTip);
        this.groupBox2.FlatStyle = FlatStyle.System;
        this.groupBox2.Location = new System.Drawing.Point(12, 6);
        this.groupBox2.Name = "groupBox1";
        this.groupBox2.Size = new System.Drawing.Size(355, 130);
        this.groupBox2.TabIndex = 1;
        this.groupBox2.TabStop = false;
        // 
        // labelText
        // 
        this.labelText.AutoSize = true;
        this.labelText.Location = new System.Drawing.Point(6, 21);
        this.labelText.Name = "labelText";
        this.labelText.Size = new System.Drawing.Size(33, 13);
        this.labelText.TabIndex = 0;
        // 
        // txtItemText
        // 
        this.txtItemText.Location = new System.Drawing.Point(74, 19);
        this.txtItemText.Name = "txtItemText";
        this.txtItemText.Size = new System.Drawing.Size(266, 21);
        this.txtItemText.TabIndex = 1;
        this.txtItemText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txts_KeyPress);
        this.txtItemText.Validated += new System.EventHandler(this.txts_Leave);
        this.txtItemText.TextChanged += new System.EventHandler(this.txts_TextChanged);
        // 
        // labelDescription
        // 
        this.labelDescription.AutoSize = true;
        this.labelDescription.Location = new System.Drawing.Point(6, 59);
        this.labelDescription.Name = "labelDescription";
        this.labelDescription.Size = new System.Drawing.Size(64, 13);
        this.labelDescription.TabIndex = 2;
        // 
        // txtItemDescription
        // 
        this.txtItemDescription.Location = new System.Drawing.Point(74, 56);
        this.txtItemDescription.Name = "txtItemDescription";
        this.txtItemDescription.Size = new System.Drawing.Size(265, 21);
        this.txtItemDescription.TabIndex = 3;
        this.txtItemDescription.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txts_KeyPress);
        this.txtItemDescription.Validated += new System.EventHandler(this.txts_Leave);
        this.txtItemDescription.TextChanged += new System.EventHandler(this.txts_TextChanged);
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
        this.txtItemToolTip.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txts_KeyPress);
        this.txtItemToolTip.Validated += new System.EventHandler(this.txts_Leave);
        this.txtItemToolTip.TextChanged += new System.EventHandler(this.txts_TextChanged);
        // 
        // TextFloatieForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(380, 168);
        this.Name = "TextFloatieForm";
        this.captionPanel.ResumeLayout(false);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion

    private IContainer components = null;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.Label labelText;
    private System.Windows.Forms.TextBox txtItemText;
    private System.Windows.Forms.Label labelDescription;
    private System.Windows.Forms.TextBox txtItemDescription;
    private System.Windows.Forms.Label labelToolTip;
    private System.Windows.Forms.TextBox txtItemToolTip;
    #endregion
}
#endregion

#region RadioButton floatie
/// <summary>
/// Edits ToggleGroupName, Pressed and Enabled of a RibbonRadioButton.
/// </summary>
class RadioButtonFloatieForm : FloatieForm
{
    private RibbonRadioButton _radioButton;
    /// <summary>
    /// True only while PopulateProperties runs. Every handler checks it, so filling the controls
    /// neither marks edits pending nor writes values back to the button.
    /// </summary>
    private bool _isInitialized;
    private bool _hasChanges;
    private IContainer components = null;

    public RadioButtonFloatieForm()
    {
        InitializeComponent();
        this.captionLabel.Text = MiscStrings.Miscellaneous;
        this.groupBox1.Text = MiscStrings.Properties;
    }

    public RadioButtonFloatieForm(RibbonRadioButton radioButton)
        : this()
    {
        _radioButton = radioButton;
    }


    protected override void PopulateProperties()
    {
        _isInitialized = true;
        this.txtToggleGroupName.Text = _radioButton.ToggleGroupName;
        this.chkPressed.Checked = _radioButton.Pressed;
        this.chkEnabled.Checked = _radioButton.Enabled;
        // A button hosted in a toggle group gets a read-only group name box.
        if (_radioButton.HostedInToggleGroup)
        {
            this.txtToggleGroupName.Enabled = false;
        }
        else
        {
            this.txtToggleGroupName.Enabled = true;
        }
        _isInitialized = false;
    }

    private void txtToggleGroupName_TextChanged(object sender, EventArgs e)
    {
        if (!_isInitialized)
        {
            _hasChanges = true;
        }
    }

    /// <summary>
    /// Pressed and Enabled are written on every click with no pending flag, so Enter and
    /// deactivation only matter for the group name.
    /// </summary>
    private void chkPressed_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isInitialized)
        {
            PropertyDescriptor pd = DesignerUtils.GetProperty(_radioButton, "Pressed");
            pd.SetValue(_radioButton, this.chkPressed.Checked);
        }
    }

    private void chkEnabled_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isInitialized)
        {
            PropertyDescriptor pd = DesignerUtils.GetProperty(_radioButton, "Enabled");
            pd.SetValue(_radioButton, this.chkEnabled.Checked);
        }
    }

    protected override void OnDeactivate(EventArgs e)
    {
        if (_hasChanges)
        {
            SaveChanges();
        }
        base.OnDeactivate(e);
    }

    /// <summary>
    /// Same Enter handling as the text floatie, limited to the group name box.
    /// </summary>
    private void txtToggleGroupName_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (_hasChanges)
        {
            if (e.KeyChar == '\r')
            {
                SaveChanges();
                e.Handled = true;
            }
        }
    }

    private void txtToggleGroupName_Leave(object sender, EventArgs e)
    {
        if (_hasChanges)
        {
            SaveChanges();
        }
    }

    /// <summary>
    /// Clears the flag before writing; no exception is caught here, so a failing setter propagates
    /// to the event that triggered the save.
    /// </summary>
    private void SaveChanges()
    {
        _hasChanges = false;
        PropertyDescriptor pd = DesignerUtils.GetProperty(_radioButton, "ToggleGroupName");
        pd.SetValue(_radioButton, this.txtToggleGroupName.Text);
    }

    #region InitializeComponent and Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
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
        this.txtToggleGroupName = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.chkPressed = new System.Windows.Forms.CheckBox();
        this.chkEnabled = new System.Windows.Forms.CheckBox();
        this.captionPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // captionPanel
        // 
        this.captionPanel.Size = new System.Drawing.Size(224, 19);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.groupBox1);
        this.contentPanel.Size = new System.Drawing.Size(224, 139);
        this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
        this.contentPanel.Controls.SetChildIndex(this.groupBox1, 0);
        // 
        // resetLink
        // 
        this.resetLink.Visible = false;
        // 
        // captionLabel
        // 
        this.captionLabel.Size = new System.Drawing.Size(206, 15);
        this.captionLabel.TabIndex = 1;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.txtToggleGroupName);
        this.groupBox1.Controls.Add(this.label1);
        this.groupBox1.Controls.Add(this.chkPressed);
        this.groupBox1.Controls.Add(this.chkEnabled);
        this.groupBox1.FlatStyle = FlatStyle.System;
        this.groupBox1.Location = new System.Drawing.Point(12, 6);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(200, 98);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        // 
        // txtToggleGroupName
        // 
        this.txtToggleGroupName.Location = new System.Drawing.Point(13, 33);
        this.txtToggleGroupName.Name = "txtToggleGroupName";
        this.txtToggleGroupName.Size = new System.Drawing.Size(172, 21);
        this.txtToggleGroupName.TabIndex = 1;
        this.txtToggleGroupName.TextChanged += new System.EventHandler(this.txtToggleGroupName_TextChanged);
        this.txtToggleGroupName.Validated += new System.EventHandler(this.txtToggleGroupName_Leave);
        this.txtToggleGroupName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtToggleGroupName_KeyPress);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(10, 17);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(99, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "ToggleGroupName:";
        // 
        // chkPressed
        // 
        this.chkPressed.AutoSize = true;
        this.chkPressed.Location = new System.Drawing.Point(13, 71);
        this.chkPressed.Name = "chkPressed";
        this.chkPressed.Size = new System.Drawing.Size(64, 17);
        this.chkPressed.TabIndex = 3;
        this.chkPressed.Text = "Pressed";
        this.chkPressed.UseVisualStyleBackColor = true;
        this.chkPressed.CheckedChanged += new System.EventHandler(this.chkPressed_CheckedChanged);
        // 
        // chkEnabled
        // 
        this.chkEnabled.AutoSize = true;
        this.chkEnabled.Location = new System.Drawing.Point(121, 71);
        this.chkEnabled.Name = "chkEnabled";
        this.chkEnabled.Size = new System.Drawing.Size(64, 17);
        this.chkEnabled.TabIndex = 4;
        this.chkEnabled.Text = "Enabled";
        this.chkEnabled.UseVisualStyleBackColor = true;
        this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
        // 
        // RadioButtonFloatieForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(224, 135);
        this.Name = "RadioButtonFloatieForm";
        this.captionPanel.ResumeLayout(false);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.CheckBox chkEnabled;
    private System.Windows.Forms.CheckBox chkPressed;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox txtToggleGroupName;
    #endregion
}
#endregion

#region ToggleButton floatie
/// <summary>
/// Same pattern as the radio button form, with an extra CanDepress box, for a RibbonToggleButton.
/// </summary>
class ToggleButtonFloatieForm : FloatieForm
{
    RibbonToggleButton _toggleButton;
    private IContainer components = null;
    bool _hasChanges;
    /// <summary>
    /// While set, the handlers skip their writes. For example, loading CanDepress = true then
    /// Pressed = false raises two CheckedChanged events, and neither writes back to the button.
    /// </summary>
    bool _isInitialized;

    public ToggleButtonFloatieForm()
    {
        InitializeComponent();
        this.captionLabel.Text = MiscStrings.Miscellaneous;
        this.groupBox1.Text = MiscStrings.Properties;
    }

    public ToggleButtonFloatieForm(RibbonToggleButton toggleButton)
        : this()
    {
        _toggleButton = toggleButton;
    }

    protected override void PopulateProperties()
    {
        _isInitialized = true;

        this.txtToggleGroupName.Text = _toggleButton.ToggleGroupName;            
        this.chkCanDepress.Checked = _toggleButton.CanDepress;
        this.chkPressed.Checked = _toggleButton.Pressed;
        this.chkEnabled.Checked = _toggleButton.Enabled;
        
        // Both the group name and CanDepress are locked when the button is hosted in a toggle
        // group. The two branches set them to the same flag, false when hosted and true otherwise.
        if (_toggleButton.HostedInToggleGroup)
        {
            this.txtToggleGroupName.Enabled = false;
            this.chkCanDepress.Enabled = false;
        }
        else
        {
            this.txtToggleGroupName.Enabled = true;
            this.chkCanDepress.Enabled = true;
        }
        _isInitialized = false;
    }

    private void txtToggleGroupName_TextChanged(object sender, EventArgs e)
    {
        if (!_isInitialized)
        {
            _hasChanges = true;
        }
    }

    /// <summary>
    /// Setting CanDepress may affect Pressed on the button, but the Pressed box is only refreshed
    /// the next time PopulateProperties runs.
    /// </summary>
    private void chkCanDepress_CheckedChanged(object sender, EventArgs e)
    {
        // Written immediately; the Pressed box is not reloaded here even if the button changes
        // Pressed in response.
        if (!_isInitialized)
        {
            PropertyDescriptor pd = DesignerUtils.GetProperty(_toggleButton, "CanDepress");
            pd.SetValue(_toggleButton, this.chkCanDepress.Checked);
        }
    }

    private void chkPressed_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isInitialized)
        {
            PropertyDescriptor pd = DesignerUtils.GetProperty(_toggleButton, "Pressed");
            pd.SetValue(_toggleButton, this.chkPressed.Checked);
        }
    }

    private void chkEnabled_CheckedChanged(object sender, EventArgs e)
    {
        if (!_isInitialized)
        {
            PropertyDescriptor pd = DesignerUtils.GetProperty(_toggleButton, "Enabled");
            pd.SetValue(_toggleButton, this.chkEnabled.Checked);
        }
    }

    /// <summary>
    /// Only the group name can be pending here, because the check boxes have already written their
    /// values.
    /// </summary>
    protected override void OnDeactivate(EventArgs e)
    {
        if (_hasChanges)
        {
            SaveChanges();
        }
        base.OnDeactivate(e);
    }

    private void txtToggleGroupName_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (_hasChanges)
        {
            if (e.KeyChar == '\r')
            {
                SaveChanges();
                e.Handled = true;
            }
        }
    }

    private void txtToggleGroupName_Leave(object sender, EventArgs e)
    {
        if (_hasChanges)
        {
            SaveChanges();
        }
    }

    /// <summary>
    /// Writes only ToggleGroupName, since the check boxes never set the pending flag.
    /// </summary>
    private void SaveChanges()
    {
        _hasChanges = false;

        PropertyDescriptor pd = DesignerUtils.GetProperty(_toggleButton, "ToggleGroupName");
        pd.SetValue(_toggleButton, this.txtToggleGroupName.Text);
    }



    #region InitializeComponent and Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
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
        this.txtToggleGroupName = new System.Windows.Forms.TextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.chkCanDepress = new System.Windows.Forms.CheckBox();
        this.chkPressed = new System.Windows.Forms.CheckBox();
        this.chkEnabled = new System.Windows.Forms.CheckBox();
        this.captionPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // captionPanel
        // 
        this.captionPanel.Size = new System.Drawing.Size(224, 19);
        // 
        // contentPanel
        // 
        this.contentPanel.Controls.Add(this.groupBox1);
        this.contentPanel.Size = new System.Drawing.Size(224, 139);
        this.contentPanel.Controls.SetChildIndex(this.resetLink, 0);
        this.contentPanel.Controls.SetChildIndex(this.groupBox1, 0);
        // 
        // resetLink
        // 
        this.resetLink.Visible = false;
        // 
        // captionLabel
        // 
        this.captionLabel.Size = new System.Drawing.Size(206, 15);
        this.captionLabel.TabIndex = 1;
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.txtToggleGroupName);
        this.groupBox1.Controls.Add(this.label1);
        this.groupBox1.Controls.Add(this.chkCanDepress);
        this.groupBox1.Controls.Add(this.chkPressed);
        this.groupBox1.Controls.Add(this.chkEnabled);
        this.groupBox1.FlatStyle = FlatStyle.System;
        this.groupBox1.Location = new System.Drawing.Point(12, 6);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(200, 121);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        // 
        // txtToggleGroupName
        // 
        this.txtToggleGroupName.Location = new System.Drawing.Point(13, 33);
        this.txtToggleGroupName.Name = "txtToggleGroupName";
        this.txtToggleGroupName.Size = new System.Drawing.Size(172, 21);
        this.txtToggleGroupName.TabIndex = 1;
        this.txtToggleGroupName.TextChanged += new System.EventHandler(this.txtToggleGroupName_TextChanged);
        this.txtToggleGroupName.Validated += new System.EventHandler(this.txtToggleGroupName_Leave);
        this.txtToggleGroupName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtToggleGroupName_KeyPress);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(10, 17);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(99, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "ToggleGroupName:";
        // 
        // chkCanDepress
        // 
        this.chkCanDepress.AutoSize = true;
        this.chkCanDepress.Location = new System.Drawing.Point(13, 71);
        this.chkCanDepress.Name = "chkCanDepress";
        this.chkCanDepress.Size = new System.Drawing.Size(84, 17);
        this.chkCanDepress.TabIndex = 2;
        this.chkCanDepress.Text = "CanDepress";
        this.chkCanDepress.UseVisualStyleBackColor = true;
        this.chkCanDepress.CheckedChanged += new System.EventHandler(this.chkCanDepress_CheckedChanged);
        // 
        // chkPressed
        // 
        this.chkPressed.AutoSize = true;
        this.chkPressed.Location = new System.Drawing.Point(13, 94);
        this.chkPressed.Name = "chkPressed";
        this.chkPressed.Size = new System.Drawing.Size(64, 17);
        this.chkPressed.TabIndex = 3;
        this.chkPressed.Text = "Pressed";
        this.chkPressed.UseVisualStyleBackColor = true;
        this.chkPressed.CheckedChanged += new System.EventHandler(this.chkPressed_CheckedChanged);
        // 
        // chkEnabled
        // 
        this.chkEnabled.AutoSize = true;
        this.chkEnabled.Location = new System.Drawing.Point(121, 71);
        this.chkEnabled.Name = "chkEnabled";
        this.chkEnabled.Size = new System.Drawing.Size(64, 17);
        this.chkEnabled.TabIndex = 4;
        this.chkEnabled.Text = "Enabled";
        this.chkEnabled.UseVisualStyleBackColor = true;
        this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
        // 
        // ToggleButtonFloatieForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(224, 158);
        this.Name = "ToggleButtonFloatieForm";
        this.captionPanel.ResumeLayout(false);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private GroupBox groupBox1;
    private TextBox txtToggleGroupName;
    private Label label1;
    private CheckBox chkCanDepress;
    private CheckBox chkPressed;
    private CheckBox chkEnabled;
    #endregion
}
#endregion
