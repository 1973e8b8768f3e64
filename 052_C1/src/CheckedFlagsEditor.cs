/// <summary>
/// Edits a flags enum property in the designer through a drop-down checked list. EditValue fills
/// the list with each nonzero enum value, checked when all of its bits are set in the current
/// value, and shows it through the editor service. Unless Escape cancelled the drop-down, it then
/// ORs the checked items into a new enum value and writes that through the property descriptor.
/// OnItemCheck keeps multi-bit items in step with their parts, and the updating field stops it from
/// reacting to its own SetItemChecked calls.
/// </summary>
internal class CheckedFlagsEditor : System.Drawing.Design.UITypeEditor {
    private System.Windows.Forms.Design.IWindowsFormsEditorService editorService;
    private System.Windows.Forms.CheckedListBox listBox;
    private bool cancelled;
    private bool updating;
    public CheckedFlagsEditor() {
        listBox = new System.Windows.Forms.CheckedListBox();
        listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        listBox.CheckOnClick = true;
        listBox.ThreeDCheckBoxes = false;
        listBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnListKeyPress);
        listBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheck);
        // Items are ordered by their display text, not by numeric value.
        listBox.Sorted = true;
    }
    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) {
        return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
    }
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value) {
        editorService = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
        if (editorService == null) {
            return value;
        }
        listBox.Items.Clear();
        System.Collections.ICollection values = null;
        // Values come from the type converter when it lists standard values, otherwise from all
        // members of the property's enum type.
        if (context.PropertyDescriptor.Converter.GetStandardValuesSupported()) {
            values = context.PropertyDescriptor.Converter.GetStandardValues();
        } else {
            values = System.Enum.GetValues(context.PropertyDescriptor.PropertyType);
        }
        foreach (object item in values) {
            // The zero member is left out because it would always show as checked. The int casts
            // assume an int-backed enum.
            if ((int)item != 0) {
                System.Windows.Forms.CheckState state = ((int)value & (int)item) == (int)item ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
                listBox.Items.Add(item, state);
            }
        }
        this.cancelled = false;
        // Blocks until the drop-down closes; only Escape sets cancelled.
        editorService.DropDownControl(listBox);
        if (!this.cancelled) {
            int flags = 0;
            object newValue;
            foreach (object item in listBox.CheckedItems) {
                flags |= (int)item;
            }
            newValue = System.Enum.ToObject(context.PropertyDescriptor.PropertyType, flags);
            // The new value is written here directly; EditValue then returns the incoming value.
            context.PropertyDescriptor.SetValue(context.Instance, newValue);
            if ((int)newValue != (int)value && context != null && context.OnComponentChanging()) {
                context.OnComponentChanged();
            }
        }
        return value;
    }
    private void OnListKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
        char key = e.KeyChar;
        if (key != '\r') {
            if (key == 27) {
                this.cancelled = true;
                if (editorService != null) {
                    editorService.CloseDropDown();
                    return;
                }
            }
        } else if (editorService != null) {
            editorService.CloseDropDown();
        }
    }
    /// <summary>
    /// ItemCheck fires before the list changes, so the clicked item's state comes from e.NewValue
    /// and the other items' states from the list. Every item whose bits are all covered by the
    /// result is then checked, and the rest are cleared. Example with A=1, B=2 and AB=3 all
    /// checked: unchecking A leaves B|AB = 3, and removing bit 1 gives 2, so AB clears and B stays
    /// checked.
    /// </summary>
    private void OnItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
        if (!this.updating) {
            this.updating = true;
            int flags = 0;
            for (int i = 0; i < listBox.Items.Count; i++) {
                if (i != e.Index && listBox.GetItemChecked(i)) {
                    flags |= (int)listBox.Items[i];
                }
            }
            if (e.NewValue == System.Windows.Forms.CheckState.Checked) {
                flags |= (int)listBox.Items[e.Index];
            } else {
                flags &= ~(int)listBox.Items[e.Index];
            }
            for (int i = 0; i < listBox.Items.Count; i++) {
                bool isChecked = (flags & (int)listBox.Items[i]) == (int)listBox.Items[i];
                listBox.SetItemChecked(i, isChecked);
            }
            this.updating = false;
        }
    }
}
