/*
 * Generates and maintains data-bound input items on a BrataRel panel from a data source and member
 * held in mDataSource and mDataMember. The DataSource and DataMember setters and ApplyBinding
 * choose between rebinding the existing items, when items exist at run time, and purging and
 * regenerating them, in design mode or on an empty panel; design-time regeneration runs inside a
 * designer transaction. Populate asks the panel's BindingContext for a CurrencyManager and reads
 * the item properties, then PopulateProperties adds a header, navigator and separator followed by
 * a label and editor chosen by each property's type. BindComponent binds each editor and
 * NameComponent gives sited items designer names. Finally accelerator keys are assigned and all
 * label widths equalized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using C1.Win.BrataRel;
using C1.Win.BrataRel.Localization;

using GroupHeaderParam = C1.Win.BrataRel.InputGroupHeader;
using LabelParam = C1.Win.BrataRel.InputLabel;
using TextElementParam = C1.Win.BrataRel.InputHtmlLabel;
using PictureElementParam = C1.Win.BrataRel.InputImage;

internal class DataSourceBinder
{
    /// <summary>
    /// Fixed sizes for generated editors; PopulateProperties also gives the separator a height of
    /// 11, and picture elements get both width and height.
    /// </summary>
    private const int kWidthTextBox        = 200;
    private const int kWidthSeparator      = 333;
    private const int kWidthNumericTextBox = 100;
    private const int kWidthDatePicker     = 100;
    private const int kWidthPictureElement = 90;
    private const int kHeightPictureElement = 90;

    #region Fields (3)

    /// <summary>
    /// Owning panel: its Items receive the generated components, and its BindingContext, Site,
    /// IsInitializing and IsDesignMode steer how binding is applied.
    /// </summary>
    private BrataRel mInputPanel;
    private object mDataSource;
    /// <summary>
    /// Starts empty; the DataMember setter never stores null, though SetBinding, ResetBinding and
    /// ApplyBinding store whatever they are given.
    /// </summary>
    private string mDataMember = string.Empty;

    #endregion Fields

    #region Constructors (1)

    internal DataSourceBinder(BrataRel inputPanel)
    {
        this.mInputPanel = inputPanel;
    }

    #endregion Constructors

    #region Properties (2)

    internal object DataSource
    {
        get
        {
            return this.mDataSource;
        }
        set
        {
            // Reference comparison, so assigning the current source again does nothing.
            if (this.mDataSource != value)
            {
                // Replacing a non-null source outside initialization drops the member, so the new
                // source binds at its root; when the old source was null or the panel is
                // initializing, the stored member is paired with the new source.
                if (this.mDataSource != null && !this.mInputPanel.IsInitializing)
                {
                    this.mDataMember = string.Empty;
                }
                this.ApplyBinding(value, this.mDataMember);
            }
        }
    }

    internal string DataMember
    {
        get
        {
            return this.mDataMember;
        }
        set
        {
            // Null is normalized to empty, so clearing the member with null or "" behaves the same
            // and BindComponent sees no prefix.
            if (value == null)
            {
                value = string.Empty;
            }
            if (this.mDataMember != value)
            {
                // Without a source the member is only stored; it takes effect once a source is
                // assigned, because the DataSource setter passes mDataMember along.
                if (this.mDataSource != null)
                {
                    this.ApplyBinding(this.mDataSource, value);
                }
                else
                {
                    this.mDataMember = value;
                }
            }
        }
    }

    #endregion Properties

    #region Methods (6)

    // Internal Methods (5)

    internal void SetBinding(object dataSource, string dataMember)
    {
        // Stores the pair without regenerating anything; existing items are only rebound from the
        // old source to the new one, and an empty panel stays empty.
        if ((this.mDataSource != dataSource) || (this.mDataMember != dataMember))
        {
            object oldDataSource = this.mDataSource;
            this.mDataSource = dataSource;
            this.mDataMember = dataMember;
            if (this.mInputPanel.Items.Count > 0)
            {
                this.UpdateBindings(oldDataSource);
            }
        }
    }

    /// <summary>
    /// Always rebuilds: every item is cleared and, if the source is not null, regenerated from it,
    /// even when source and member are unchanged.
    /// </summary>
    internal void ResetBinding(object dataSource, string dataMember)
    {
        this.mDataSource = dataSource;
        this.mDataMember = dataMember;

        this.mInputPanel.Items.Clear(true);
        if (this.mDataSource != null)
        {
            this.Populate();
        }
    }

    internal void ApplyBinding(object dataSource, string dataMember)
    {
        // Fields are updated first, so while the panel is initializing the call only records the
        // pair.
        object oldDataSource = this.mDataSource;
        this.mDataSource = dataSource;
        this.mDataMember = dataMember;

        if (!this.mInputPanel.IsInitializing)
        {
            // Three cases: items present at run time are just rebound; in design mode existing
            // items are purged and the panel repopulated under one designer transaction; an empty
            // panel at run time is populated directly. Example: a new source set at run time on a
            // panel with 10 items keeps those 10 items.
            bool popBindings = this.mInputPanel.Items.Count > 0;
            bool popItems = this.mInputPanel.IsDesignMode;

            if (popBindings && !popItems)
            {
                this.UpdateBindings(oldDataSource);
                return;
            }

            DesignerTransaction designTransaction = null;
            if (popItems)
            {
                // A transaction is opened only when there is something to purge or populate and
                // the panel is sited with an IDesignerHost; otherwise the work runs without one.
                // Its description is the localized format string filled with the site name.
                if (popBindings || (this.mDataSource != null))
                {
                    ISite site = this.mInputPanel.Site;
                    if ((site != null))
                    {
                        IDesignerHost designerHost = (IDesignerHost)site.GetService(typeof(IDesignerHost));
                        if (designerHost != null)
                        {
                            designTransaction = designerHost.CreateTransaction(
                                string.Format(DesignStrings.Misc.PopulateWithComponents, site.Name));
                        }
                    }
                }
            }

            try
            {
                bool purged = false;
                if (popBindings)
                {
                    // When the purge reports true, Populate is skipped for this call.
                    purged = this.mInputPanel.PurgeItemsAtDesignTime(true);
                }

                if (!purged && this.mDataSource != null)
                {
                    this.Populate();
                }

                if (designTransaction != null)
                {
                    // Clearing the reference after Commit keeps the finally block from cancelling;
                    // if purging or populating throws, the transaction is cancelled and the
                    // exception propagates.
                    designTransaction.Commit();
                    designTransaction = null;
                }
            }
            finally
            {
                if (designTransaction != null)
                {
                    designTransaction.Cancel();
                }
            }
        }
    }

    private void UpdateBindings(object dataSource)
    {
        // Rebinding happens only between two different non-null sources; moving to or from null
        // leaves existing bindings as they are. Each item receives the new source first and the
        // old one second.
        if (dataSource != this.mDataSource && dataSource != null && this.mDataSource != null)
        {
            foreach (InputComponent component in this.mInputPanel.Items)
            {
                component.RebindDataSource(this.mDataSource, dataSource);
            }
        }
    }

    private void Populate()
    {
        // When the lookup yields a PropertyManager, as Windows Forms gives for a single non-list
        // object, the cast gives null and nothing is generated.
        CurrencyManager currencyManager = this.mInputPanel.BindingContext[this.mDataSource, this.mDataMember] as CurrencyManager;
        if (currencyManager != null)
        {
            string listName = null;
            PropertyDescriptorCollection properties;
            ITypedList typedList = currencyManager.List as ITypedList;
            // An ITypedList supplies both its name and its item properties; other lists only
            // supply properties through the currency manager.
            if (typedList != null)
            {
                listName = typedList.GetListName(null);
                properties = typedList.GetItemProperties(null);
            }
            else
            {
                properties = currencyManager.GetItemProperties();
            }

            // Without a list name the source's runtime type name is used, e.g. a List<Customer>
            // source gives "List`1", which then titles and names the header.
            if (string.IsNullOrEmpty(listName))
            {
                listName = this.mDataSource.GetType().Name;
            }

            // The finally guarantees EndUpdate even if generation throws; accelerators and label
            // widths are adjusted only after a complete run.
            this.mInputPanel.BeginUpdate();

            try
            {
                this.PopulateProperties(listName, properties);
            }
            finally
            {
                this.mInputPanel.EndUpdate();
            }

            this.BuildAccelerators();
            this.SynchronizeLabels();
        }
    }

    private void PopulateProperties(string listName, PropertyDescriptorCollection properties)
    {
        // Header, navigator and separator are added on every population, even when the list has no
        // properties.
        GroupHeaderParam groupHeader = new GroupHeaderParam();
        groupHeader.Text = listName;
        this.mInputPanel.Items.Add(groupHeader);
        this.NameComponent(groupHeader, "hdr", listName);

        InputDataNavigator navigator = new InputDataNavigator();
        navigator.InitializeNewItem(this.mInputPanel.Items);
        navigator.Padding = new Padding(0, 5, 0, 0);
        this.mInputPanel.Items.Add(navigator);
        this.NameComponent(navigator, "nav", listName);

        // We need a special manual case for the navigator since
        // we know for sure DataSource and DataMember must exist.
        navigator.SetDataBinding(this.mDataSource, this.mDataMember);

        InputSeparator separator = new InputSeparator();
        separator.Width = kWidthSeparator;
        separator.Height = 11;
        this.mInputPanel.Items.Add(separator);
        this.NameComponent(separator, "sep", "Line");

        // One label plus editor per property in descriptor order, or a lone check box for Boolean.
        // The navigator above binds to this binder's source and member, while these editors bind
        // through BindComponent to the panel's own DataSource and DataMember.
        foreach (PropertyDescriptor property in properties)
        {
            string name = property.Name;
            string prettyName = MakePretty(name);
            Type type = property.PropertyType;
            // Nullable<T> is unwrapped so that, for example, an int? property gets the same
            // integer box as int; the binding still targets the original property.
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Nullable<>)))
            {
                type = Nullable.GetUnderlyingType(type);
            }

            // Enums are tested before the TypeCode switch because Type.GetTypeCode returns an
            // enum's underlying integral code, which would otherwise land in the integer case.
            if (type.IsEnum)
            {
                LabelParam label = new LabelParam();
                label.Text = string.Format("{0}:", prettyName);
                this.mInputPanel.Items.Add(label);

                InputComboBox comboBox = new InputComboBox();
                comboBox.DropDownStyle = InputComboBoxStyle.DropDownList;
                this.mInputPanel.Items.Add(comboBox);

                // One option per value Enum.GetValues returns, shown by its name; the combo binds
                // through Text, so the property value is matched to an option by that name.
                foreach (object option in Enum.GetValues(type))
                {
                    InputOption inputOption = new InputOption();
                    inputOption.Text = option.ToString();
                    comboBox.Items.Add(inputOption);
                }

                if (property.IsReadOnly)
                {
                    comboBox.ReadOnly = true;
                }

                this.BindComponent(comboBox, "Text", name);

                // NameComponent only renames sited components, so unsited ones keep no name.
                this.NameComponent(label, "lbl", name);
                this.NameComponent(comboBox, "cmb", name);
            }
            else
            {
                TypeCode typeCode = Type.GetTypeCode(type);
                switch (typeCode)
                {
                case TypeCode.String:
                    {
                        LabelParam label = new LabelParam();
                        label.Text = string.Format("{0}:", prettyName);
                        this.mInputPanel.Items.Add(label);

                        InputTextBox textBox = new InputTextBox();
                        textBox.Width = kWidthTextBox;
                        if (property.IsReadOnly)
                        {
                            textBox.ReadOnly = true;
                        }

                        this.mInputPanel.Items.Add(textBox);

                        // Text, numeric, date and picture editors bind through BoundValue; only
                        // the enum combo binds through Text.
                        this.BindComponent(textBox, "BoundValue", name);

                        this.NameComponent(label, "lbl", name);
                        this.NameComponent(textBox, "txt", name);
                    }
                    break;
                case TypeCode.Boolean:
                    {
                        // Booleans get no separate label: the check box carries the pretty name,
                        // and a read-only property disables it, as the DateTime case does, instead
                        // of setting ReadOnly.
                        InputCheckBox checkBox = new InputCheckBox();
                        if (property.IsReadOnly)
                        {
                            checkBox.Enabled = false;
                        }

                        checkBox.Text = prettyName;
                        this.mInputPanel.Items.Add(checkBox);

                        this.BindComponent(checkBox, "BoundValue", name);
                        this.NameComponent(checkBox, "chk", name);
                    }
                    break;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    {
                        LabelParam label = new LabelParam();
                        label.Text = string.Format("{0}:", prettyName);
                        this.mInputPanel.Items.Add(label);

                        InputNumericBox numericBox = new InputNumericBox();
                        // Only Decimal gets the two-decimal "N2" format; Single and Double keep
                        // the numeric box's default.
                        if (typeCode == TypeCode.Decimal)
                        {
                            numericBox.Format = "N2";
                        }

                        numericBox.Width = kWidthNumericTextBox;
                        if (property.IsReadOnly)
                        {
                            numericBox.ReadOnly = true;
                        }

                        this.mInputPanel.Items.Add(numericBox);

                        this.BindComponent(numericBox, "BoundValue", name);

                        this.NameComponent(label, "lbl", name);
                        this.NameComponent(numericBox, "num", name);
                    }
                    break;
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    {
                        LabelParam label = new LabelParam();
                        label.Text = string.Format("{0}:", prettyName);
                        this.mInputPanel.Items.Add(label);

                        InputNumericBox numericBox = new InputNumericBox();
                        // Integer properties display with format "0", so no decimals are shown.
                        numericBox.Format = "0";
                        numericBox.Width = kWidthNumericTextBox;
                        if (property.IsReadOnly)
                        {
                            numericBox.ReadOnly = true;
                        }

                        // The range follows the property's type, e.g. UInt16 gives 0 to 65535;
                        // decimal holds even UInt64.MaxValue exactly, so these limits are not
                        // rounded. Byte and SByte are not listed above and fall to the default
                        // case.
                        switch (typeCode)
                        {
                        case TypeCode.Int16:
                            numericBox.Minimum = Convert.ToDecimal(Int16.MinValue);
                            numericBox.Maximum = Convert.ToDecimal(Int16.MaxValue);
                            break;
                        case TypeCode.Int32:
                            numericBox.Minimum = Convert.ToDecimal(Int32.MinValue);
                            numericBox.Maximum = Convert.ToDecimal(Int32.MaxValue);
                            break;
                        case TypeCode.Int64:
                            numericBox.Minimum = Convert.ToDecimal(Int64.MinValue);
                            numericBox.Maximum = Convert.ToDecimal(Int64.MaxValue);
                            break;
                        case TypeCode.UInt16:
                            numericBox.Minimum = Convert.ToDecimal(UInt16.MinValue);
                            numericBox.Maximum = Convert.ToDecimal(UInt16.MaxValue);
                            break;
                        case TypeCode.UInt32:
                            numericBox.Minimum = Convert.ToDecimal(UInt32.MinValue);
                            numericBox.Maximum = Convert.ToDecimal(UInt32.MaxValue);
                            break;
                        case TypeCode.UInt64:
                            numericBox.Minimum = Convert.ToDecimal(UInt64.MinValue);
                            numericBox.Maximum = Convert.ToDecimal(UInt64.MaxValue);
                            break;
                        }

                        this.mInputPanel.Items.Add(numericBox);

                        this.BindComponent(numericBox, "BoundValue", name);

                        this.NameComponent(label, "lbl", name);
                        this.NameComponent(numericBox, "num", name);
                    }
                    break;
                case TypeCode.DateTime:
                    {
                        LabelParam label = new LabelParam();
                        label.Text = string.Format("{0}:", prettyName);
                        this.mInputPanel.Items.Add(label);

                        InputDatePicker datePicker = new InputDatePicker();
                        datePicker.Width = kWidthDatePicker;
                        if (property.IsReadOnly)
                        {
                            datePicker.Enabled = false;
                        }

                        this.mInputPanel.Items.Add(datePicker);

                        this.BindComponent(datePicker, "BoundValue", name);

                        this.NameComponent(label, "lbl", name);
                        this.NameComponent(datePicker, "dtp", name);
                    }
                    break;
                default:
                    // Only byte[] and object properties get a picture element; anything else
                    // reaching the default case, such as Byte, Char, Guid or TimeSpan, gets no
                    // item at all.
                    if (type == typeof(byte[]) || type == typeof(object))
                    {
                        LabelParam label = new LabelParam();
                        label.Text = string.Format("{0}:", prettyName);
                        this.mInputPanel.Items.Add(label);

                        PictureElementParam pictureElement = new PictureElementParam();
                        pictureElement.Width = kWidthPictureElement;
                        pictureElement.Height = kHeightPictureElement;
                        this.mInputPanel.Items.Add(pictureElement);

                        this.BindComponent(pictureElement, "BoundValue", name);

                        this.NameComponent(label, "lbl", name);
                        this.NameComponent(pictureElement, "img", name);
                    }
                    break;
                }
            }
        }
    }

    private void BindComponent(InputComponent component, string memberName, string propertyName)
    {
        // The path uses the panel's DataMember, not mDataMember: member "Orders" and property
        // "Total" give "Orders.Total"; the binding targets the panel's DataSource with formatting
        // enabled.
        string prefix = this.mInputPanel.DataMember;
        if (!string.IsNullOrEmpty(prefix))
        {
            propertyName = prefix + "." + propertyName;
        }

        component.DataBindings.Add(new Binding(memberName, this.mInputPanel.DataSource, propertyName, true));
    }

    /// <summary>
    /// Inserts a space at each lower-to-upper case change and turns underscores into spaces,
    /// scanning the growing string as it goes. "firstName" becomes "first Name" and "last_name"
    /// becomes "last name"; "HTMLText" stays unchanged, and a trailing underscore is kept because
    /// the last character is never examined.
    /// </summary>
    private static string MakePretty(string name)
    {
        for (int i = 0; i < name.Length - 1; i++)
        {
            if (char.IsLower(name[i]) && char.IsUpper(name[i + 1]))
            {
                name = string.Format("{0} {1}", name.Substring(0, i + 1), name.Substring(i + 1));
            }
            else if (name[i] == '_')
            {
                name = string.Format("{0} {1}", name.Substring(0, i), name.Substring(i + 1));
            }
        }
        return name;
    }

    private void NameComponent(InputComponent component, string prefix, string suffix)
    {
        System.ComponentModel.ISite site = component.Site;
        if (site != null)
        {
            // Spaces in the suffix become underscores before the name is built.
            suffix = suffix.Replace(' ', '_');

            string name = prefix + suffix;
            // The plain prefix plus suffix is used when free; otherwise counters from 1 upward are
            // appended until a free name turns up, so a second separator becomes "sepLine1" after
            // "sepLine".
            if (site.Container.Components[name] == null)
            {
                site.Name = name;
            }
            else
            {
                int counter = 1;
                while (true)
                {
                    name = string.Format("{0}{1}{2}", prefix, suffix, counter);
                    if (site.Container.Components[name] == null)
                    {
                        site.Name = name;
                        break;
                    }

                    counter++;
                }
            }
        }
    }

    #endregion Methods

    #region Stuff That Doesn't Belong Here.

    private void BuildAccelerators()
    {
        // The table starts from accelerators already in use on the form; items are visited in
        // panel order, and each chosen accelerator is recorded so it is in the table for later
        // AddAccelerator calls.
        InputUtil.AcceleratorTable acceleratorTable = InputUtil.GetFormAccelerators(this.mInputPanel, false);

        foreach (InputComponent component in this.mInputPanel.Items)
        {
            if (component is AcceleratableComponent)
            {
                // Only TextElementParam items are passed as HTML-capable text.
                bool htmlAllowed = component is TextElementParam;
                component.Text = InputUtil.AddAccelerator(component.Text, htmlAllowed, acceleratorTable);

                char accelerator = InputUtil.GetAccelerator(component.Text);
                // A '\0' result means the text carries no accelerator, so nothing is recorded.
                if (accelerator != '\0')
                {
                    acceleratorTable[accelerator] = component;
                }
            }
        }
    }

    private void SynchronizeLabels()
    {
        // Two passes: each label element is laid out and measured, then every label gets the
        // widest width plus 5 and is marked dirty. Example: widths 60 and 82 give all labels 87;
        // with no labels widest stays -1 and nothing changes.
        int widest = -1;
        foreach (InputComponent component in this.mInputPanel.Items)
        {
            LabelParam label1 = component as LabelParam;
            if (label1 != null)
            {
                ((C1.Framework.Element)(label1.XInputElement)).Layout();
                widest = Math.Max(widest, ((C1.Framework.Element)(label1.XInputElement)).Width + 5);
            }
        }
        if (widest > -1)
        {
            foreach (InputComponent component in this.mInputPanel.Items)
            {
                LabelParam label2 = component as LabelParam;
                if (label2 != null)
                {
                    label2.Width = widest;
                    ((C1.Framework.Element)(label2.XInputElement)).SetDirty(true, false);
                }
            }
        }
    }
    #endregion
}
