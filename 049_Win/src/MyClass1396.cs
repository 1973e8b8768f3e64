/*
 * Builds and drives the input row for one report parameter on a pane's input panel, and reads and
 * writes that parameter's value. ParameterEditor lays out a prompt label, an optional Null
 * checkbox, the editor components that a subclass adds, an error label and a separator, in that
 * order. Any of its methods that touch those components need BuildComponents to have run first.
 * LoadValue copies Parameter.Value into the editor. Editor events call CommitIfChanged, which runs
 * TryCommit: Validate, show or hide the error, then CommitValue and StoreSelection, and finally
 * pane.ValidateParameters. ComboBoxParameterEditor picks a single value from a drop-down list,
 * while MenuParameterEditor toggles several values in a menu, with a Select All entry.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Abstract base that holds the shared row layout, the null-checkbox handling, error display and
/// the commit flow. Subclasses supply the editor control and the value mapping.
/// </summary>
internal abstract class ParameterEditor
{
    protected C1.Win.BeldaTor.Parameter parameter;
    protected C1.Win.FlexViewer.C1FlexViewerPane pane;
    /// <summary>
    /// Mirrors the Null checkbox as of the last load, commit or toggle. It stays false when there
    /// is no checkbox.
    /// </summary>
    protected bool nullChecked;
    private C1.Win.BrataRel.InputLabel promptLabel;
    private C1.Win.BrataRel.InputCheckBox nullCheckBox;
    private C1.Win.BrataRel.InputLabel errorLabel;
    private C1.Win.BrataRel.InputSeparator separator;
    /// <summary>
    /// The last width applied, so SetWidth can skip calls that repeat it.
    /// </summary>
    private int currentWidth;
    /// <summary>
    /// Zero means not yet measured. Once set, it holds the checkbox width in unscaled units plus
    /// the child spacing.
    /// </summary>
    private int nullCheckBoxWidth;
    private int columnWidth;
    private bool showSeparator;
    /// <summary>
    /// True only while LoadValue runs RefreshItems. During that time TryCommit returns false, so
    /// change events raised by repopulating the editor do not write back to the parameter.
    /// </summary>
    private bool loading;
    private bool hasError;

    internal C1.Win.BeldaTor.Parameter Parameter
    {
        get
        {
            return parameter;
        }
        set
        {
            parameter = value;
        }
    }

    internal C1.Win.FlexViewer.C1FlexViewerPane Pane
    {
        get
        {
            return pane;
        }
        set
        {
            pane = value;
        }
    }

    internal C1.Win.BrataRel.BrataRel InputPanel
    {
		get { return this.pane.InputPanel; }
    }

    internal bool HasError
    {
		get { return this.hasError; }
    }

    internal int ColumnWidth
    {
        get
        {
            return columnWidth;
        }
        set
        {
            columnWidth = value;
        }
    }

    internal bool ShowSeparator
    {
        get
        {
            return showSeparator;
        }
        set
        {
            // Turning the flag on makes an existing separator visible at once. Otherwise the flag
            // is read when components are built and when errors are shown or hidden.
            if (showSeparator != value)
            {
                showSeparator = value;
                if (value && separator != null)
                {
                    separator.Visibility = C1.Win.BrataRel.Visibility.Visible;
                }
            }
        }
    }

    /// <summary>
    /// Both editors in this file keep this false, so neither gets a Null checkbox.
    /// </summary>
    internal virtual bool SupportsNullCheck
    {
        get
        {
            return false;
        }
    }

    internal abstract void AddEditorComponents(C1.Win.BrataRel.InputComponentCollection components);

    internal abstract void SetEditorWidth(int width);

    internal abstract void RefreshItems();

    internal abstract void StoreSelection();

    internal abstract bool HasValue();

    internal abstract bool Validate(ref string error);

    internal virtual void UpdateEditorEnabled(bool enabled)
    {
    }

    internal abstract void FocusEditor();

    internal virtual void OnAttached()
    {
    }

    /// <summary>
    /// The order matters: it fixes the on-screen sequence of prompt, editor, error row and
    /// separator.
    /// </summary>
    internal void BuildComponents(C1.Win.BrataRel.InputComponentCollection components)
    {
        this.AddPromptLabel(components);
        this.AddEditorComponents(components);
        this.AddErrorRow(components);
    }

    internal void AddPromptLabel(C1.Win.BrataRel.InputComponentCollection components)
    {
        promptLabel = new C1.Win.BrataRel.InputLabel();
        // Uses the parameter's Name when it has no Prompt.
        promptLabel.Text = (parameter.Prompt != null) ? parameter.Prompt : parameter.Name;
        components.Add(promptLabel);
        if (parameter.Nullable && this.SupportsNullCheck)
        {
            nullCheckBox = new C1.Win.BrataRel.InputCheckBox();
            nullCheckBox.Text = pane.ParameterStrings.NullLabel;
            nullCheckBox.Click += delegate (object sender, EventArgs e)
            {
                this.OnNullToggled();
            };
            components.Add(nullCheckBox);
        }
        // Without a checkbox, the prompt label ends its row, so the editor starts on the next row.
        // With a checkbox, the checkbox shares the prompt's row, which is why SetWidth narrows the
        // prompt by the checkbox width.
        if (nullCheckBox == null)
        {
            promptLabel.Break = C1.Win.BrataRel.BreakType.Row;
        }
    }

    internal void AddErrorRow(C1.Win.BrataRel.InputComponentCollection components)
    {
        errorLabel = new C1.Win.BrataRel.InputLabel();
        // The error label starts collapsed and on its own row, and only ShowError makes it
        // visible.
        errorLabel.Visibility = C1.Win.BrataRel.Visibility.Collapsed;
        errorLabel.Break = C1.Win.BrataRel.BreakType.Row;
        components.Add(errorLabel);
        separator = new C1.Win.BrataRel.InputSeparator();
        components.Add(separator);
        if (!this.ShowSeparator)
        {
            separator.Visibility = C1.Win.BrataRel.Visibility.Hidden;
        }
    }

    /// <summary>
    /// Sets the Null checkbox from the parameter's value (a null value checks it), then lets the
    /// subclass rebuild and select its items.
    /// </summary>
    internal void LoadValue()
    {
        nullChecked = false;
        if (nullCheckBox != null)
        {
            if (parameter.Value == null)
            {
                nullCheckBox.Checked = true;
                nullChecked = true;
            }
            else
            {
                nullCheckBox.Checked = false;
            }
        }
        loading = true;
        this.RefreshItems();
        loading = false;
        // Disables the editor while the checkbox is checked. This only happens when a checkbox
        // exists.
        if (nullCheckBox != null)
        {
            this.UpdateEditorEnabled(!nullChecked);
        }
    }

    /// <summary>
    /// A checked Null checkbox writes null to the parameter and bypasses the subclass. Otherwise
    /// StoreSelection writes the editor's current selection.
    /// </summary>
    internal void CommitValue()
    {
        nullChecked = false;
        if (nullCheckBox == null || !nullCheckBox.Checked)
        {
            this.StoreSelection();
        }
        else
        {
            nullChecked = true;
            parameter.Value = null;
        }
    }

    internal void FocusFirst()
    {
        // A checked Null checkbox takes focus, because the editor is disabled in that state.
        if (nullCheckBox != null && nullCheckBox.Checked)
        {
            nullCheckBox.Focus();
        }
        else
        {
            InputPanel.ScrollIntoView(promptLabel);
            this.FocusEditor();
        }
    }

    internal void ShowErrorColor()
    {
		errorLabel.ForeColor = pane.ParamErrorForeColor;
    }

    /// <summary>
    /// Shows the separator for the error even when ShowSeparator is false. HideError hides it again
    /// in that case.
    /// </summary>
    internal void ShowError(string message)
    {
        errorLabel.Text = message;
		errorLabel.ForeColor = pane.ParamErrorForeColor;
        errorLabel.HorizontalAlign = C1.Win.BrataRel.InputContentAlignment.Spread;
		errorLabel.Visibility = C1.Win.BrataRel.Visibility.Visible;
        if (!this.ShowSeparator)
        {
            separator.Visibility = C1.Win.BrataRel.Visibility.Visible;
        }
        hasError = true;
    }

    internal void HideError()
    {
        // Does nothing unless an error is currently shown, so repeated calls are cheap.
        if (hasError)
        {
            errorLabel.Visibility = C1.Win.BrataRel.Visibility.Collapsed;
            if (!this.ShowSeparator)
            {
                separator.Visibility = C1.Win.BrataRel.Visibility.Hidden;
            }
            hasError = false;
        }
    }

    internal void OnNullToggled()
    {
        nullChecked = nullCheckBox.Checked;
        this.UpdateEditorEnabled(!nullChecked);
        // If the editor holds no value, toggling the checkbox only enables or disables the editor
        // and commits nothing.
        if (this.HasValue())
        {
            this.CommitIfChanged();
        }
    }

    internal void CommitIfChanged()
    {
        // Commits unless the pane's InputButton is the component that currently holds capture. A
        // successful commit is then reported to the pane through ValidateParameters with this
        // editor.
        C1.Win.BrataRel.InputComponent capturedComponent = pane.InputPanel.GetCapturedComponent();
        if (capturedComponent == null || capturedComponent != pane.InputButton)
        {
            if (this.TryCommit())
            {
                pane.ValidateParameters(this);
            }
        }
    }

    /// <summary>
    /// Validate decides whether to commit, and its error text decides whether the message is shown.
    /// With the Null checkbox checked, Validate is skipped, the text stays null, any error is
    /// hidden and CommitValue stores null. Both editors here return true from Validate, so a
    /// non-empty message is shown and the value is still committed.
    /// </summary>
    internal bool TryCommit()
    {
        if (!loading)
        {
            string text = null;
            bool flag = true;
            if (nullCheckBox == null || !nullCheckBox.Checked)
            {
                flag = this.Validate(ref text);
            }
            if (text != null)
            {
                this.ShowError(text);
            }
            else
            {
                this.HideError();
            }
            if (flag)
            {
                this.CommitValue();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Converts a value into the form the editors compare against their item tags. DBNull becomes
    /// null, an object[] is returned unchanged, any other array or ICollection is copied into a new
    /// object[] (for example int[]{1,2} becomes object[]{1,2}), and scalars are converted by the
    /// parameter's DataType.
    /// </summary>
    internal object NormalizeValue(object value)
    {
        if (value != null)
        {
            if (value is DBNull)
            {
                return null;
            }
            if (value is object[])
            {
                return value;
            }
            if (value is Array)
            {
                var array = (Array)value;
                int num = array.Length;
                var array2 = new object[num];
                Array.Copy(array, array2, num);
                return array2;
            }
            // Collections are handled before the DataType conversion, so their elements are not
            // converted here. Callers that need element-level conversion pass each element through
            // again.
            if (value is System.Collections.ICollection)
            {
                var collection = (System.Collections.ICollection)value;
                var array3 = new object[collection.Count];
                collection.CopyTo(array3, 0);
                return array3;
            }
            // Keeps boxed types consistent for Equals. For example, a boxed int 5 would not equal
            // a boxed double 5.0, so a Float parameter converts 5 to 5.0 first.
            if (parameter.DataType == C1.Win.BeldaTor.ParameterType.Float)
            {
                return Convert.ToDouble(value);
            }
            if (parameter.DataType == C1.Win.BeldaTor.ParameterType.Integer)
            {
                return Convert.ToInt32(value);
            }
        }
        return value;
    }

    internal void SetWidth(int width)
    {
        if (currentWidth != width)
        {
            currentWidth = width;
            var p = this.InputPanel;
            if (nullCheckBox != null && nullCheckBoxWidth == 0)
            {
                // The checkbox width is measured once, scaled down by DisplayScale.Factor and rounded;
                // for example, 151 px at a scale of 1.5 gives 101, and the child spacing is added
                // to that.
                nullCheckBoxWidth = (int)(p.GetItemBounds(nullCheckBox).Width / DisplayScale.Factor + 0.5f);
                nullCheckBoxWidth += p.ChildSpacing.Width;
            }
            // The prompt shares its row with the checkbox, while the error label, separator and
            // editor each get the full width.
            promptLabel.Width = width - nullCheckBoxWidth;
            errorLabel.Width = width;
            separator.Width = width;
            this.SetEditorWidth(width);
        }
    }
}
/// <summary>
/// Single-value editor: a drop-down list whose items carry normalized values in Tag, with a null
/// Tag for the None or Select Value entry.
/// </summary>
internal class ComboBoxParameterEditor : ParameterEditor
{
    private C1.Win.BrataRel.InputComboBox comboBox;

    internal override void AddEditorComponents(C1.Win.BrataRel.InputComponentCollection components)
    {
        comboBox = new C1.Win.BrataRel.InputComboBox();
        comboBox.DropDownStyle = C1.Win.BrataRel.InputComboBoxStyle.DropDownList;
        comboBox.MaxDropDownItems = 12;
        // Commits only when the user commits a change, not on every selection change made in code.
        comboBox.ChangeCommitted += delegate (object sender, EventArgs e)
        {
            this.CommitIfChanged();
        };
        components.Add(comboBox);
    }

    internal override void SetEditorWidth(int width)
    {
        comboBox.Width = width;
    }

    /// <summary>
    /// Rebuilds the items from AllowedValues. An entry is skipped only when an existing item has
    /// both the same label and an equal normalized value. Entries with a null value get no Tag, and
    /// num records the index of the most recently added one.
    /// </summary>
    internal override void RefreshItems()
    {
        var allowedValues = parameter.AllowedValues;
        var items = comboBox.Items;
        items.Clear(true);
        int num = -1;
        object obj = null;
        for (int i = 0; i < allowedValues.Count; i++)
        {
            var value = allowedValues[i];
            obj = this.NormalizeValue(value.Value);
            bool flag = false;
            for (int j = 0; j < items.Count; j++)
            {
                var component = items[j];
                if (component.Text == value.Label)
                {
                    if (obj != null)
                    {
                        flag = obj.Equals(component.Tag);
                    }
                    else
                    {
                        flag = component.Tag == null;
                    }
                    if (flag)
                    {
                        break;
                    }
                }
            }
            if (!flag)
            {
                var inputOption = new C1.Win.BrataRel.InputOption(value.Label);
                if (obj == null)
                {
                    num = items.Count;
                }
                else
                {
                    inputOption.Tag = obj;
                }
                items.Add(inputOption);
            }
        }
        // A nullable parameter with no null-valued entry gets a None item at index 0, so null
        // stays selectable.
        if (num < 0 && parameter.Nullable)
        {
            items.Insert(0, new C1.Win.BrataRel.InputOption(pane.ParameterStrings.NoneLabel));
            num = 0;
        }
        bool flag2 = false;
        // Selects the first item whose Tag equals the normalized current value. A null value
        // matches the first item without a Tag.
        obj = this.NormalizeValue(parameter.Value);
        for (int k = 0; k < items.Count; k++)
        {
            if (obj == null)
            {
                if (items[k].Tag == null)
                {
                    flag2 = true;
                }
            }
            else if (obj.Equals(items[k].Tag))
            {
                flag2 = true;
            }
            if (flag2)
            {
                comboBox.SelectedIndex = k;
                break;
            }
        }
        // When the current value matches no item, the parameter is overwritten through
        // CommitValue. The selection then moves to the null item for nullable parameters, which
        // num always holds here, or to a Select Value prompt inserted at index 0.
        if (!flag2)
        {
            this.CommitValue();
            if (parameter.Nullable)
            {
                comboBox.SelectedIndex = num;
            }
            else
            {
                var inputOption2 = new C1.Win.BrataRel.InputOption(pane.ParameterStrings.SelectValue);
                items.Insert(0, inputOption2);
                comboBox.SelectedIndex = 0;
            }
        }
        // A list with one item is disabled. For example, a single allowed value that is selected
        // leaves nothing to choose, while one value plus an inserted prompt gives two items and
        // stays enabled.
        comboBox.Enabled = items.Count > 1;
    }

    internal override void StoreSelection()
    {
        int count = comboBox.SelectedIndex;
        // The None and prompt items have no Tag, so selecting either stores null.
        parameter.Value = ((count >= 0) ? comboBox.Items[count].Tag : null);
    }

    internal override bool HasValue()
    {
        int selectedIndex = comboBox.SelectedIndex;
        return selectedIndex >= 0 && comboBox.Items[selectedIndex].Tag != null;
    }

    /// <summary>
    /// Returns true in every case. A non-nullable parameter with a null selection gets the
    /// ValueNotSpecified message, which TryCommit shows while it still commits.
    /// </summary>
    internal override bool Validate(ref string error)
    {
        object value = null;
        int count = comboBox.SelectedIndex;
        if (count >= 0)
        {
            value = comboBox.Items[count].Tag;
        }
        if (!parameter.Nullable && value == null)
        {
            error = pane.ParameterStrings.ValueNotSpecified;
        }
        return true;
    }

    internal override void FocusEditor()
    {
        comboBox.Focus();
    }
}
/// <summary>
/// Multi-value editor: a drop-down menu of check-on-click buttons, one per distinct allowed value.
/// When there are at least two value buttons, a Select All button is added at index 0.
/// </summary>
internal class MenuParameterEditor : ParameterEditor
{
    private C1.Win.BrataRel.InputMenu menu;
    private C1.Win.BrataRel.InputButton selectAllButton;
    /// <summary>
    /// The pressed value buttons, which never include Select All. After a load they follow the
    /// order of the parameter's value, and after a user click they follow menu order.
    /// </summary>
    private List<C1.Win.BrataRel.InputButton> selectedButtons;
    /// <summary>
    /// Set while code changes Pressed, so the PressedChanged handlers ignore changes they did not
    /// trigger from the user.
    /// </summary>
    private bool updating;

    internal override void AddEditorComponents(C1.Win.BrataRel.InputComponentCollection components)
    {
        menu = new C1.Win.BrataRel.InputMenu();
        menu.Text = pane.ParameterStrings.NoneLabel;
        menu.NoHideOnItemClick = true;
        menu.GripHandleVisible = true;
        menu.MaxDropDownItems = 12;
        // Commits once when the menu closes, rather than on each button toggle.
        menu.DropDownClosed += delegate (object sender, EventArgs e)
        {
            this.CommitIfChanged();
        };
        components.Add(menu);
        selectedButtons = new List<C1.Win.BrataRel.InputButton>();
    }

    internal override void SetEditorWidth(int width)
    {
        menu.Width = width;
    }

    /// <summary>
    /// For example, with 3 value buttons plus Select All (4 items), 3 selections show AllLabel, 2
    /// show a comma list, and 0 shows NoneLabel. A single selected button shows its own label,
    /// because the All case needs more than one selection.
    /// </summary>
    private void UpdateMenuText()
    {
        int count = selectedButtons.Count;
        if (count == 0)
        {
            menu.Text = pane.ParameterStrings.NoneLabel;
            return;
        }
        if (count > 1 && count == menu.Items.Count - 1)
        {
            menu.Text = pane.ParameterStrings.AllLabel;
            return;
        }
        var stringBuilder = new System.Text.StringBuilder();
        for (int i = 0; i < count; i++)
        {
            // The length is checked before each append, so the text can pass 180 characters by one
            // label before "..." is added.
            if (stringBuilder.Length > 180)
            {
                stringBuilder.Append("...");
                break;
            }
            if (i > 0)
            {
                stringBuilder.Append(", ");
            }
            stringBuilder.Append(selectedButtons[i].Text);
        }
        menu.Text = stringBuilder.ToString();
    }

    /// <summary>
    /// Unlike the combo box, duplicates here are detected by value alone. Only the first
    /// null-valued entry becomes a button, and its index is kept in num.
    /// </summary>
    internal override void RefreshItems()
    {
        var allowedValues = parameter.AllowedValues;
        var items = menu.Items;
        items.Clear(true);
        selectAllButton = null;
        int num = -1;
        object value = null;
        for (int i = 0; i < allowedValues.Count; i++)
        {
            var labeledValue = allowedValues[i];
            value = this.NormalizeValue(labeledValue.Value);
            bool flag = false;
            if (value == null)
            {
                flag = num >= 0;
            }
            else
            {
                for (int j = 0; j < items.Count; j++)
                {
                    if (value.Equals(items[j].Tag))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            if (!flag)
            {
                var inputButton = new C1.Win.BrataRel.InputButton();
                inputButton.Text = labeledValue.Label;
                if (value == null)
                {
                    num = items.Count;
                }
                else
                {
                    inputButton.Tag = value;
                }
                inputButton.CheckOnClick = true;
                inputButton.PressedChanged += this.OnItemPressedChanged;
                items.Add(inputButton);
            }
        }
        menu.Enabled = (items.Count > 0);
        updating = true;
        selectedButtons.Clear();
        value = this.NormalizeValue(parameter.Value);
        if (value != null)
        {
            // A single non-array value is wrapped, so one loop handles both single values and
            // multiple values.
            var array = value as object[] ?? new object[]
            {
                value
            };
            for (int k = 0; k < array.Length; k++)
            {
                var obj2 = this.NormalizeValue(array[k]);
                if (obj2 == null)
                {
                    if (num >= 0)
                    {
                        var inputButton2 = (C1.Win.BrataRel.InputButton)items[num];
                        // The Pressed check means a value repeated in the parameter selects its
                        // button only once.
                        if (!inputButton2.Pressed)
                        {
                            selectedButtons.Add(inputButton2);
                            inputButton2.Pressed = true;
                        }
                    }
                }
                else
                {
                    for (int l = 0; l < items.Count; l++)
                    {
                        var inputButton3 = (C1.Win.BrataRel.InputButton)items[l];
                        if (obj2.Equals(inputButton3.Tag) && !inputButton3.Pressed)
                        {
                            selectedButtons.Add(inputButton3);
                            inputButton3.Pressed = true;
                            break;
                        }
                    }
                }
            }
            // When some values matched no button or were duplicates, the parameter is rewritten to
            // the matched selection. For example, {1, 7} with only 1 allowed becomes {1}.
            if (array.Length != selectedButtons.Count)
            {
                this.CommitValue();
            }
        }
        if (items.Count > 1)
        {
            selectAllButton = new C1.Win.BrataRel.InputButton();
            selectAllButton.Text = pane.ParameterStrings.SelectAllLabel;
            selectAllButton.Tag = null;
            selectAllButton.CheckOnClick = true;
            // Select All starts pressed when every value button is selected. Here items.Count does
            // not yet include Select All.
            selectAllButton.Pressed = (selectedButtons.Count == items.Count);
            selectAllButton.PressedChanged += this.OnSelectAllPressedChanged;
            items.Insert(0, selectAllButton);
        }
        this.UpdateMenuText();
        updating = false;
    }

    /// <summary>
    /// Rebuilds the selection from scratch in menu order after any user toggle, then syncs Select
    /// All and the menu text.
    /// </summary>
    private void OnItemPressedChanged(object sender, EventArgs e)
    {
        if (!updating)
        {
            updating = true;
            selectedButtons.Clear();
            var items = menu.Items;
            for (int i = 0; i < items.Count; i++)
            {
                var inputButton = (C1.Win.BrataRel.InputButton)items[i];
                if (inputButton != selectAllButton && inputButton.Pressed)
                {
                    selectedButtons.Add(inputButton);
                }
            }
            if (selectAllButton != null)
            {
                // items.Count - 1 leaves out the Select All slot itself.
                selectAllButton.Pressed = (selectedButtons.Count == items.Count - 1);
            }
            this.UpdateMenuText();
            updating = false;
        }
    }

    private void OnSelectAllPressedChanged(object sender, EventArgs e)
    {
        if (!updating && selectAllButton != null)
        {
            updating = true;
            var items = menu.Items;
            selectedButtons.Clear();
            if (selectAllButton.Pressed)
            {
                // Index 0 is the Select All button, so the loops start at 1.
                for (int i = 1; i < items.Count; i++)
                {
                    var inputButton = (C1.Win.BrataRel.InputButton)items[i];
                    selectedButtons.Add(inputButton);
                    inputButton.Pressed = true;
                }
            }
            else
            {
                for (int j = 1; j < items.Count; j++)
                {
                    ((C1.Win.BrataRel.InputButton)items[j]).Pressed = false;
                }
            }
            // Sets the text directly instead of calling UpdateMenuText, showing AllLabel whenever
            // anything was selected.
            if (selectedButtons.Count > 0)
            {
                menu.Text = pane.ParameterStrings.AllLabel;
            }
            else
            {
                menu.Text = pane.ParameterStrings.NoneLabel;
            }
            updating = false;
        }
    }

    /// <summary>
    /// Stores null when nothing is selected. Otherwise it stores an object[] of the button Tags,
    /// where a null-valued button contributes a null element.
    /// </summary>
    internal override void StoreSelection()
    {
        int count = selectedButtons.Count;
        if (count == 0)
        {
            parameter.Value = null;
        }
        else
        {
            var array = new object[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = selectedButtons[i].Tag;
            }
            parameter.Value = array;
        }
    }

    internal override bool HasValue()
    {
        return selectedButtons.Count > 0;
    }

    /// <summary>
    /// Like the combo box, this returns true in every case. It only sets the error message for a
    /// non-nullable parameter with nothing selected.
    /// </summary>
    internal override bool Validate(ref string error)
    {
        if (!parameter.Nullable && selectedButtons.Count == 0)
        {
            error = pane.ParameterStrings.ValueNotSpecified;
        }
        return true;
    }

    internal override void FocusEditor()
    {
        menu.Focus();
    }
}
