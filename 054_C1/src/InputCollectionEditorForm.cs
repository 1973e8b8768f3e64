/*
 * Hosts a design-time dialog for editing a list of input components. It shows the members in an
 * owner-drawn list and the properties of the selection in a property grid. The editor passed to
 * the constructor supplies the context, designer host, caption and the item types offered in the
 * combo box. Setting Components then fills the list. Each insert, move and delete changes the list
 * box and the underlying IList together inside one OnComponentChanging/OnComponentChanged pair,
 * and maps list indices to collection indices when some members are hidden. Size, location and
 * grid settings are kept in static fields, so the next dialog opened in the process reuses them.
 * The designer's Dispose override releases the bitmaps created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using C1.Win.BrataRel;
using C1.Win.BrataRel.Design;
using C1.Win.BrataRel.Localization;
using TypeItem = C1.Win.BrataRel.Design.BrataRelDesigner.TypeItem;

internal partial class InputCollectionEditorForm : Form
{
    /// <summary>
    /// Above this many types, the combo drop-down gets a fixed height of this many rows, so the
    /// list scrolls instead of growing.
    /// </summary>
    private const int ComboBoxItemsVisible = 18;

    /// <summary>
    /// Source of the type descriptor context, designer host, caption and new-item types; it is set
    /// only by the internal constructor, so the parameterless constructor alone leaves the form
    /// unusable.
    /// </summary>
    private InputCollectionEditor _mainEditor;
    /// <summary>
    /// Set from the list box by ChangeItemSelection and reset to null by RebuildEditor; the button
    /// handlers treat null as "nothing selected".
    /// </summary>
    private ListBox.SelectedObjectCollection _selectedItems;
    /// <summary>
    /// The collection being edited; list positions match its positions only while
    /// _collectionSeemsReadOnly is false.
    /// </summary>
    private IList _memberCollection;
    /// <summary>
    /// Nesting depth of BeginItemChange/EndItemChange; while above zero, selection events do not
    /// refresh the grid or buttons.
    /// </summary>
    private int _itemChangeCounter;
    /// <summary>
    /// True when the list shows fewer items than the collection holds, because some members have no
    /// site or are not input components; every edit then translates list indices into collection
    /// indices with IndexOf.
    /// </summary>
    private bool _collectionSeemsReadOnly;
    private Bitmap _imgMoveUp;
    private Bitmap _imgMoveUpDisabled;
    private Bitmap _imgMoveDown;
    private Bitmap _imgMoveDownDisabled;
    private Bitmap _imgDelete;
    private Bitmap _imgDeleteDisabled;
    private Bitmap _imgInsertBefore;
    private Bitmap _imgInsertAfter;
    /// <summary>
    /// One TypeItem per item type, shared by the combo box and all list rows of that type; it is
    /// filled lazily by GetTypeItem.
    /// </summary>
    private List<TypeItem> _typeItems = new List<TypeItem>();

    /// <summary>
    /// These statics outlive the form, so each later dialog in the same process opens with the last
    /// saved layout.
    /// </summary>
    private static Size InputCollectionDialogSize;
    private static Point InputCollectionDialogLocation;
    private static PropertySort InputCollectionDialogPropertySort;
    private static bool InputCollectionDialogHelpVisible;
    /// <summary>
    /// Stays false until the first SaveFormSettings, so the first dialog keeps its designer size
    /// and centered start position.
    /// </summary>
    private static bool InputCollectionDialogLoaded;

    public InputCollectionEditorForm()
    {
        InitializeComponent();
        btnOK.Text = DesignStrings.InputCollectionForm.OK;
        label1.Text = DesignStrings.InputCollectionForm.SelectItem;
        btnAdd.Text = DesignStrings.InputCollectionForm.Add;
        toolTip1.SetToolTip(btnMoveUp, DesignStrings.InputCollectionForm.MoveUp);
        toolTip1.SetToolTip(btnMoveDown, DesignStrings.InputCollectionForm.MoveDown);
        toolTip1.SetToolTip(btnDelete, DesignStrings.InputCollectionForm.Remove);
        btnCancel.Text = DesignStrings.InputCollectionForm.Cancel;
        componentLabel.Text = DesignStrings.InputCollectionForm.Properties;
        toolTip1.SetToolTip(btnInsertBefore, DesignStrings.InputCollectionForm.InsertBefore);
        toolTip1.SetToolTip(btnInsertAfter, DesignStrings.InputCollectionForm.InsertAfter);
        label2.Text = DesignStrings.InputCollectionForm.Members;

        // S scales the designer row heights by the current auto-scale factor, so owner-drawn rows
        // fit the DPI.
        itemTypesComboBox.ItemHeight = S(18);
        itemsListBox.ItemHeight = S(20);

        int imageSize = 8;
        // The resource strip is disposed at the end of the block, so each button image must be
        // taken out of it as a separate bitmap first.
        using (Image imgList = InputUtil.GetImageFromResource("EditorButtons.png", Assembly.GetExecutingAssembly()))
        {
            // The second argument selects which image of the strip is taken, so the order of
            // indices 0 to 7 fixes which bitmap each button shows.
            _imgInsertBefore = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 0, imageSize);
            _imgInsertAfter = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 1, imageSize);
            _imgMoveUp = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 2, imageSize);
            _imgMoveUpDisabled = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 3, imageSize);
            _imgMoveDown = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 4, imageSize);
            _imgMoveDownDisabled = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 5, imageSize);
            _imgDelete = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 6, imageSize);
            _imgDeleteDisabled = (Bitmap)InputUtil.ExtractAndZoomImageH(imgList, 7, imageSize);
        }
    }

    /// <summary>
    /// Initialize runs before any Components assignment, because RebuildEditor needs the editor's
    /// context.
    /// </summary>
    internal InputCollectionEditorForm(InputCollectionEditor aMainEditor) : this()
    {
        _mainEditor = aMainEditor;
        Initialize();
        // Saved settings are applied only after a previous dialog has closed once.
        if (InputCollectionDialogLoaded)
            LoadFormSettings();
    }

    internal object Components
    {
        get { return _memberCollection; }
        // The value must be an IList or null, or the cast throws; every assignment rebuilds the
        // list and clears the selection.
        set { _memberCollection = (IList)value; RebuildEditor(); }
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        // Saving on close stores the layout whether the dialog ended with OK or Cancel.
        SaveFormSettings();
        base.OnFormClosed(e);
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);

        // At a factor of 1, the logical sizes already match the device and nothing is rescaled.
        if (AutoScaleFactor.Width != 1)
        {
            itemTypesComboBox.ItemHeight = S(18);
            itemsListBox.ItemHeight = S(20);
            if (itemTypesComboBox.Items.Count > ComboBoxItemsVisible)
                itemTypesComboBox.DropDownHeight = ComboBoxItemsVisible * itemTypesComboBox.ItemHeight + S(2);

            // Each call replaces the referenced bitmap field, so the fields must be re-assigned to
            // the buttons below to take effect.
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgInsertBefore, AutoScaleFactor.Width);
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgInsertAfter, AutoScaleFactor.Width);
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgMoveUp, AutoScaleFactor.Width);
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgMoveUpDisabled, AutoScaleFactor.Width);
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgMoveDown, AutoScaleFactor.Width);
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgMoveDownDisabled, AutoScaleFactor.Width);
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgDelete, AutoScaleFactor.Width);
            C1.Win.BrataRel.InputUtil.ScaleBitmapLogicalToDevice(ref _imgDeleteDisabled, AutoScaleFactor.Width);

            btnInsertBefore.Image = _imgInsertBefore;
            btnInsertAfter.Image = _imgInsertAfter;
            // The move and delete buttons get the enabled or disabled bitmap according to their
            // current state, matching what the Enable*Button helpers would set.
            if (btnMoveUp.Enabled)
                btnMoveUp.Image = _imgMoveUp;
            else
                btnMoveUp.Image = _imgMoveUpDisabled;
            if (btnMoveDown.Enabled)
                btnMoveDown.Image = _imgMoveDown;
            else
                btnMoveDown.Image = _imgMoveDownDisabled;
            if (btnDelete.Enabled)
                btnDelete.Image = _imgDelete;
            else
                btnDelete.Image = _imgDeleteDisabled;
        }
    }

    private void LoadFormSettings()
    {
        // The size was saved in logical units and is later scaled with the form, while the
        // location is reused as saved.
        this.Size = InputCollectionDialogSize;
        // Manual start position is needed, otherwise the saved Location would be overridden by
        // centering.
        this.StartPosition = FormStartPosition.Manual;
        this.Location = InputCollectionDialogLocation;
        _grid.PropertySort = InputCollectionDialogPropertySort;
        _grid.HelpVisible = InputCollectionDialogHelpVisible;
    }

    private void SaveFormSettings()
    {
        var aspect = this.AutoScaleFactor;
        // Dividing by the scale factor stores a DPI-independent size; for example, 939 × 591 at
        // factor 1.5 is saved as 626 × 394.
        InputCollectionDialogSize = new SizeF(Size.Width / aspect.Width, Size.Height / aspect.Height).ToSize();

        InputCollectionDialogLocation = Location;
        InputCollectionDialogPropertySort = _grid.PropertySort;
        InputCollectionDialogHelpVisible = _grid.HelpVisible;

        InputCollectionDialogLoaded = true;
    }


    private void Initialize()
    {
        Font = SystemFonts.MessageBoxFont;

        btnInsertBefore.Image = _imgInsertBefore;
        btnInsertAfter.Image = _imgInsertAfter;

        // Property edits in the grid can rename a component, so the list is repainted through this
        // handler.
        _grid.PropertyValueChanged += grid_PropertyValueChanged;

        string formName = _mainEditor.EditorFormCaption;
        // An empty or null caption from the editor keeps the designer text.
        if (!string.IsNullOrEmpty(formName))
            Text = formName;

        FillNewItemsCombo();
    }

    private void FillNewItemsCombo()
    {
        // The combo lists the types in the order the editor returns them, so DefaultNewTypeIndex
        // refers to that order.
        NewItemType[] newItems = _mainEditor.NewItemTypes;

        itemTypesComboBox.BeginUpdate();
        itemTypesComboBox.Items.Clear();

        for (int i = 0; i < newItems.Length; i++)
            itemTypesComboBox.Items.Add(GetTypeItem(newItems[i]));

        if (newItems.Length > ComboBoxItemsVisible)
            itemTypesComboBox.DropDownHeight = ComboBoxItemsVisible * S(itemTypesComboBox.ItemHeight) + S(2);

        int di = _mainEditor.DefaultNewTypeIndex;
        // The default type is selected only when its index is inside the list; otherwise the combo
        // starts with no selection, and the Add buttons do nothing until a type is chosen.
        if (newItems.Length > di)
            itemTypesComboBox.SelectedIndex = di;

        itemTypesComboBox.EndUpdate();
    }

    private void RebuildEditor()
    {
        // Clearing the cached selection makes the button handlers ignore clicks until a new
        // selection is made.
        _selectedItems = null;

        // The grid gets a fresh site from the editor context each rebuild, so its editors resolve
        // services through that context.
        _grid.Site = new ComponentSite(_mainEditor.Context, _grid);

        this.itemsListBox.BeginUpdate();
        this.itemsListBox.Items.Clear();
        this.btnInsertBefore.Enabled = false;
        this.btnInsertAfter.Enabled = false;
        // All move, insert and delete buttons start disabled; selecting index 0 below re-enables
        // the right ones through the selection event.
        EnableMoveButton(false);
        EnableNextButton(false);
        EnableDeleteButton(false);

        // Without a designer host there is no siting, so the Site check below is skipped and every
        // input component is listed.
        bool noDesigner = _mainEditor.DesignerHost == null;
        _collectionSeemsReadOnly = false;

        if (_memberCollection != null && _memberCollection.Count > 0)
        {
            // Fill the ListBox, but don't display invalid items.
            foreach (IComponent item in _memberCollection)
            {
                if (noDesigner || item.Site != null)
                {
                    if (item is InputComponent)
                        this.itemsListBox.Items.Add(new ListItem(item, GetTypeItem(((InputComponent)item).GetItemType())));
                }
            }
            // Any member skipped above makes list and collection indices diverge; for example, 5
            // members with 1 unsited gives 4 rows and switches on index mapping.
            _collectionSeemsReadOnly = itemsListBox.Items.Count != _memberCollection.Count;
            // With members present but none shown, this condition is false, so no item is selected
            // and the buttons stay disabled.
            if (!_collectionSeemsReadOnly || this.itemsListBox.Items.Count > 0)
                this.itemsListBox.SelectedIndex = 0;
        }
        this.itemsListBox.EndUpdate();
    }

    /// <summary>
    /// A linear search keeps one TypeItem per type, so repeated calls for the same type return the
    /// same instance.
    /// </summary>
    private TypeItem GetTypeItem(NewItemType itemType)
    {
        TypeItem result = null;
        for (int i = 0; i < _typeItems.Count; i++)
        {
            if (_typeItems[i].ItemType == itemType)
            {
                result = _typeItems[i];
                break;
            }
        }
        if (result == null)
        {
            result = new TypeItem(itemType);
            _typeItems.Add(result);
        }
        return result;
    }

    private void EnableMoveButton(bool enable)
    {
        // Enabled and disabled states use separate bitmaps, so the image is swapped together with
        // Enabled.
        btnMoveUp.Image = enable ? _imgMoveUp : _imgMoveUpDisabled;
        btnMoveUp.Enabled = enable;
    }

    private void EnableNextButton(bool enable)
    {
        btnMoveDown.Image = enable ? _imgMoveDown : _imgMoveDownDisabled;
        btnMoveDown.Enabled = enable;
    }

    private void EnableDeleteButton(bool enable)
    {
        btnDelete.Image = enable ? _imgDelete : _imgDeleteDisabled;
        btnDelete.Enabled = enable;
    }

    /// <summary>
    /// Valid insert positions are 0 through Count, where Count appends; anything else, or no type
    /// chosen in the combo, returns without creating a component.
    /// </summary>
    private void InsertNewItem(int insertIndex)
    {
        TypeItem itemTypeToAdd = (TypeItem)itemTypesComboBox.SelectedItem;
        if (itemTypeToAdd == null || insertIndex < 0 || insertIndex > itemsListBox.Items.Count)
            return;

        IComponent newItem = null;
        // Without a designer host, the type needs a public parameterless constructor; if there is
        // none, or the instance is not an IComponent, nothing is inserted.
        if (_mainEditor.DesignerHost == null)
        {
            ConstructorInfo ci = itemTypeToAdd.Type.GetConstructor(Type.EmptyTypes);
            if (ci != null)
            {
                newItem = ci.Invoke(new object[] { }) as IComponent;
            }
        }
        else
            if (itemTypeToAdd.ItemType != NewItemType.InputControlHost)
            {
                newItem = _mainEditor.DesignerHost.CreateComponent(itemTypeToAdd.Type);
            }
            else
            {
                // A control host is not created directly; the user builds it in a dialog, and
                // Cancel leaves newItem null so nothing is inserted.
                ControlHostDialog f = new ControlHostDialog(_mainEditor.DesignerHost);
                if (f.ShowDialog() == DialogResult.OK)
                    newItem = f.ControlHost;
                f.Dispose();
            }

        if (newItem == null)
            return;

        InputComponent ic = newItem as InputComponent;
        if (ic != null)
        {
            object o = _mainEditor.Context.Instance;
            // The collection is read through the context's property descriptor and passed to the
            // new item for initialization; a non-matching property type skips this step.
            var propVal = _mainEditor.Context.PropertyDescriptor.GetValue(o) as InputComponentCollection;
            if (propVal != null)
                ic.InitializeNewItem(propVal);
        }

        // A refused change notification throws InvalidOperationException and aborts before the
        // collection is touched.
        try { _mainEditor.Context.OnComponentChanging(); }
        catch (InvalidOperationException) { return; }
        try
        {
            int collInsertIndex = insertIndex;
            // With hidden members, the new item goes in front of the collection position of the
            // row now at insertIndex, or at the end when appending. Example: collection [A,
            // hidden, B], list [A, B], insertIndex 1 maps to 2, giving [A, hidden, N, B].
            if (_collectionSeemsReadOnly)
            {
                collInsertIndex = _memberCollection.Count;
                if (insertIndex < itemsListBox.Items.Count)
                    collInsertIndex = _memberCollection.IndexOf(((ListItem)this.itemsListBox.Items[insertIndex]).Component);
            }
            _memberCollection.Insert(collInsertIndex, newItem);
            this.itemsListBox.Items.Insert(insertIndex, new ListItem(newItem, itemTypeToAdd));
        }
        finally { _mainEditor.Context.OnComponentChanged(); }

        // The counter suppresses the intermediate selection events from ClearSelected and
        // SelectedIndex, so the grid and buttons refresh once in EndItemChange.
        this.BeginItemChange();
        this.itemsListBox.ClearSelected();
        this.itemsListBox.SelectedIndex = insertIndex;
        this.EndItemChange();
    }

    /// <summary>
    /// Returns the list index the row had before removal, or -1 when the row is not in the list or
    /// its component is not an input component; in that case nothing is removed.
    /// </summary>
    private int DeleteItemListItem(ListItem item)
    {
        int itemListIndex = this.itemsListBox.Items.IndexOf(item);
        InputComponent component = item.Component as InputComponent;
        if (itemListIndex >= 0 && component != null)
        {
            this.itemsListBox.Items.RemoveAt(itemListIndex);
            // Detach clears the row's references, which is why the component was taken into a
            // local first.
            item.Detach();
            int collIndex = itemListIndex;
            if (_collectionSeemsReadOnly)
            {
                // The IndexOf lookup needs the component still in the collection, so it runs
                // before RemoveAt.
                collIndex = _memberCollection.IndexOf(component);
            }

            IComponentChangeService changeService = null;
            if (_mainEditor.DesignerHost != null)
            {
                changeService = (IComponentChangeService)_mainEditor.DesignerHost.GetService(typeof(IComponentChangeService));
            }
            if (changeService != null)
            {
                // With a designer host, the component clears its collection on the design surface
                // through the change service before it is removed and disposed.
                component.ClearCollectionOnDesignSurface(changeService);
            }

            _memberCollection.RemoveAt(collIndex);
            component.Dispose();
        }

        return itemListIndex;
    }

    /// <summary>
    /// Moves one row and its component to the target position; the callers only pass adjacent
    /// positions that are inside the list.
    /// </summary>
    private void MoveItem(int itemListIndex, int targetItemListIndex)
    {
        ListItem itemToMove = (ListItem)this.itemsListBox.Items[itemListIndex];
        try
        {
            _mainEditor.Context.OnComponentChanging();
        }
        catch (InvalidOperationException)
        {
            return;
        }
        try
        {
            int collIndex = itemListIndex;
            int targetCollIndex = targetItemListIndex;
            if (_collectionSeemsReadOnly)
            {
                collIndex = _memberCollection.IndexOf(itemToMove.Component);
                // Both collection positions are looked up before anything is removed, while the
                // target row still holds its original component.
                targetCollIndex = _memberCollection.IndexOf(((ListItem)this.itemsListBox.Items[targetItemListIndex]).Component);
            }
            // Remove then insert at the target works for both directions; for example, moving row
            // 3 to 2 removes at 3 and re-inserts at 2.
            this.itemsListBox.Items.RemoveAt(itemListIndex);
            _memberCollection.RemoveAt(collIndex);
            this.itemsListBox.Items.Insert(targetItemListIndex, itemToMove);
            _memberCollection.Insert(targetCollIndex, itemToMove.Component);
        }
        finally

        {
            _mainEditor.Context.OnComponentChanged();
        }

        // Setting the index fires the selection event with the counter at zero, which refreshes
        // the grid and buttons.
        this.itemsListBox.SelectedIndex = targetItemListIndex;
    }

    private void MoveMultipleItemsUp()
    {
        ListBox.SelectedIndexCollection selectedIndices = this.itemsListBox.SelectedIndices;
        // Selected indices are ascending, so a first index of 0 means the block cannot move up.
        if (selectedIndices.Count == 0 || selectedIndices[0] == 0)
            return;

        // The indices are copied because the live selection collection changes as rows are removed
        // and re-inserted.
        int[] selectedIndicesArray = new int[selectedIndices.Count];
        selectedIndices.CopyTo(selectedIndicesArray, 0);
        try
        {
            this._mainEditor.Context.OnComponentChanging();
        }
        catch (InvalidOperationException)
        {
            return;
        }
        try
        {
            // The selected rows are gathered, in order, into consecutive slots starting one row
            // above the first. Example: rows [a,b,c,d,e,f] with c and f selected become
            // [a,c,f,b,d,e].
            int itemListIndexTarget = selectedIndicesArray[0] - 1;
            int collIndexTarget = itemListIndexTarget;
            if (_collectionSeemsReadOnly)
                collIndexTarget = _memberCollection.IndexOf(((ListItem)this.itemsListBox.Items[itemListIndexTarget]).Component);

            // Ascending order matters here: moving a row up from index i to a smaller target does
            // not shift rows after i, so the remaining saved indices stay valid.
            for (int i = 0; i < selectedIndicesArray.Length; i++)
            {
                int itemListIndex = selectedIndicesArray[i];
                ListItem item = (ListItem)this.itemsListBox.Items[itemListIndex];

                int collIndex = itemListIndex;
                if (_collectionSeemsReadOnly)
                    collIndex = _memberCollection.IndexOf(item.Component);

                this.itemsListBox.Items.RemoveAt(itemListIndex);
                _memberCollection.RemoveAt(collIndex);

                this.itemsListBox.Items.Insert(itemListIndexTarget, item);
                _memberCollection.Insert(collIndexTarget, item.Component);
                // The array is rewritten with the new positions so the same rows can be reselected
                // afterwards.
                selectedIndicesArray[i] = itemListIndexTarget;
                itemListIndexTarget++;
                collIndexTarget++;
            }
        }
        finally
        {
            this._mainEditor.Context.OnComponentChanged();
        }

        this.BeginItemChange();
        this.itemsListBox.ClearSelected();
        for (int i = 0; i < selectedIndicesArray.Length; i++)
        {
            this.itemsListBox.SetSelected(selectedIndicesArray[i], true);
        }
        this.EndItemChange();
    }
    private void MoveMultipleItemsDown()
    {
        ListBox.SelectedIndexCollection selectedIndices = this.itemsListBox.SelectedIndices;
        // The guard stops when the last selected row is already the last item.
        if (selectedIndices.Count == 0 || selectedIndices[selectedIndices.Count - 1] == this.itemsListBox.Items.Count - 1)
            return;

        int[] selectedIndicesArray = new int[selectedIndices.Count];
        selectedIndices.CopyTo(selectedIndicesArray, 0);
        try
        {
            this._mainEditor.Context.OnComponentChanging();
        }
        catch (InvalidOperationException)
        {
            return;
        }
        try
        {
            // The mirror of moving up: rows are gathered, in descending order, into consecutive
            // slots ending one row below the last. Example: six rows with 0 and 3 selected give
            // [b,c,e,a,d,f], with a and d reselected at 3 and 4.
            int itemListIndexTarget = selectedIndicesArray[selectedIndicesArray.Length - 1] + 1;
            int collIndexTarget = itemListIndexTarget;
            if (_collectionSeemsReadOnly)
                collIndexTarget = _memberCollection.IndexOf(((ListItem)this.itemsListBox.Items[itemListIndexTarget]).Component);

            // Walking backwards keeps earlier saved indices valid, because moving a row down does
            // not shift rows before it.
            for (int i = selectedIndicesArray.Length - 1; i >= 0; i--)
            {
                int itemListIndex = selectedIndicesArray[i];
                ListItem item = (ListItem)this.itemsListBox.Items[itemListIndex];

                int collIndex = itemListIndex;
                if (_collectionSeemsReadOnly)
                    collIndex = _memberCollection.IndexOf(item.Component);

                this.itemsListBox.Items.RemoveAt(itemListIndex);
                _memberCollection.RemoveAt(collIndex);
                this.itemsListBox.Items.Insert(itemListIndexTarget, item);
                _memberCollection.Insert(collIndexTarget, item.Component);
                selectedIndicesArray[i] = itemListIndexTarget;
                itemListIndexTarget--;
                collIndexTarget--;
            }
        }
        finally
        {
            this._mainEditor.Context.OnComponentChanged();
        }

        this.BeginItemChange();
        this.itemsListBox.ClearSelected();
        for (int i = 0; i < selectedIndicesArray.Length; i++)
        {
            this.itemsListBox.SetSelected(selectedIndicesArray[i], true);
        }
        this.EndItemChange();
    }

    private void BeginItemChange()
    {
        this._itemChangeCounter++;
    }

    private void EndItemChange()
    {
        // The counter never drops below zero, so an unmatched End call still triggers a refresh
        // instead of corrupting the count.
        if (this._itemChangeCounter > 0)
            this._itemChangeCounter--;

        if (_itemChangeCounter == 0)
            ChangeItemSelection();
    }

    /// <summary>
    /// Recomputes the grid contents, the button states and the labels from the list box's current
    /// selection.
    /// </summary>
    private void ChangeItemSelection()
    {
        _selectedItems = this.itemsListBox.SelectedItems;
        int c = _selectedItems.Count;

        // Insert-before and insert-after are enabled only for a single selection, because they
        // insert relative to one row.
        if (c == 1)
        {
            int itemListIndex = this.itemsListBox.SelectedIndex;
            _grid.SelectedObject = ((ListItem)_selectedItems[0]).Component;

            this.EnableMoveButton(itemListIndex > 0);
            this.EnableNextButton(itemListIndex < this.itemsListBox.Items.Count - 1);
            this.btnInsertBefore.Enabled = true;
            this.btnInsertAfter.Enabled = true;
        }
        else
        {
            // With several rows selected, the grid edits all of them at once; move up is disabled
            // if the first list item is among them, and move down if the last one is.
            if (c > 0)
            {
                object[] members = new object[c];

                object firstItem = this.itemsListBox.Items[0];
                object lastItem = this.itemsListBox.Items[this.itemsListBox.Items.Count - 1];
                bool enableMoveButton = true;
                bool enbaleMoveDownButton = true;
                for (int i = 0; i < c; i++)
                {
                    object item = _selectedItems[i];
                    members[i] = ((ListItem)item).Component;
                    if (item == firstItem)
                        enableMoveButton = false;
                    if (item == lastItem)
                        enbaleMoveDownButton = false;
                }
                _grid.SelectedObjects = members;

                this.EnableMoveButton(enableMoveButton);
                this.EnableNextButton(enbaleMoveDownButton);

            }
            else
            {
                _grid.SelectedObject = null;
                this.EnableMoveButton(false);
                this.EnableNextButton(false);
            }
            this.btnInsertBefore.Enabled = false;
            this.btnInsertAfter.Enabled = false;
        }
        // Delete is enabled for any non-empty selection.
        this.EnableDeleteButton(c > 0);
        this.UpdateComponentInfo();
    }

    private void UpdateComponentInfo()
    {
        // A null or empty selection shows the "nothing selected" texts instead of type and
        // component names.
        if (_selectedItems == null || _selectedItems.Count == 0)
        {
            typeNameLabel.Text = DesignStrings.Misc.NothingSelected;
            componentLabel.Text = DesignStrings.Misc.NoneLabel;
            return;
        }

        ListItem item;
        if (_selectedItems.Count == 1)
        {
            item = (ListItem)_selectedItems[0];
            typeNameLabel.Text = string.Format(DesignStrings.Misc.XSelected, item.ItemType.TypeName);
            this.DisplayComponentName();
        }
        else
        {
            // The text lists each distinct type name once, in selection order after the count; for
            // example, three rows of types X, Y, X show the count 3 followed by "X, Y".
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format(DesignStrings.Misc.XSelectedIncluding, _selectedItems.Count));
            sb.Append(((ListItem)_selectedItems[0]).ItemType.TypeName);
            for (int i = 1; i < _selectedItems.Count; i++)
            {
                bool exists = false;
                string typeName = ((ListItem)_selectedItems[i]).ItemType.TypeName;
                for (int j = 0; j < i; j++)
                {
                    if (((ListItem)_selectedItems[j]).ItemType.TypeName == typeName)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                    sb.Append(", " + typeName);
            }
            typeNameLabel.Text = sb.ToString();
            componentLabel.Text = DesignStrings.Misc.MultipleItemsLabel;
        }
    }

    private void DisplayComponentName()
    {
        ListItem item = (ListItem)_selectedItems[0];
        ISite itemSite = item.Component.Site;
        // Sited components show their site name, and unsited ones show their runtime type name;
        // the list rows use the same rule.
        string itemName = itemSite != null ? itemSite.Name : item.Component.GetType().Name;
        itemName = string.Format(DesignStrings.Misc.XProperties, itemName);
        componentLabel.Text = itemName;
    }


    // ComboBox and ListBox handlers
    private void ItemTypeComboBox_DrawItem(object sender, DrawItemEventArgs e)
    {
        // Index -1 is passed when the combo has nothing to draw, so nothing is painted.
        if (e.Index != -1)
        {
            TypeItem item = (TypeItem)((ComboBox)sender).Items[e.Index];

            int imgSize = S(16);
            int verticalTextSpace = S(1);
            int avg = S(2);

            Rectangle rcImg = new Rectangle(e.Bounds.X + avg, e.Bounds.Y + verticalTextSpace, imgSize, imgSize);
            Rectangle rcleft = e.Bounds;
            // The icon column is 22 logical pixels wide, so the 16-pixel icon sits with a 2-pixel
            // margin.
            rcleft.Width = S(22);

            // Rows in the open drop-down are drawn 2 pixels further right than the closed edit
            // portion.
            if ((e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            {
                rcImg.X += S(2);
                rcleft.Width += S(2);
            }

            e.Graphics.FillRectangle(SystemBrushes.Window, rcleft);
            e.Graphics.DrawImage(item.TypeImage, rcImg);

            Rectangle rcRight = e.Bounds;
            rcRight.X = rcleft.Right;
            // The text area is whatever remains right of the icon column, so selection
            // highlighting covers only the text, not the icon.
            rcRight.Width -= rcleft.Width;

            Rectangle rcText = new Rectangle(rcRight.X + avg, rcRight.Y, rcRight.Width - avg, rcRight.Height - verticalTextSpace);
            Color textColor;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                textColor = SystemColors.HighlightText;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, rcRight);
            }
            else
            {
                textColor = SystemColors.WindowText;
                e.Graphics.FillRectangle(SystemBrushes.Window, rcRight);
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, item.TypeName, e.Font, rcText, textColor, flags);
            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, rcRight, e.ForeColor, e.BackColor);
            }
        }
    }

    private void ItemsListBox_DrawItem(object sender, DrawItemEventArgs e)
    {
        if (e.Index != -1)
        {
            int imgLeftOffset = S(5);
            int imgSize = S(16);
            int verticalTextSpace = S(2);
            int avg = S(2);

            ListItem item = (ListItem)((ListBox)sender).Items[e.Index];

            Rectangle rcImg = new Rectangle(e.Bounds.X + imgLeftOffset, e.Bounds.Y + verticalTextSpace, imgSize, imgSize);
            Rectangle rcleft = e.Bounds;
            // The icon column is the icon plus 5 logical pixels on each side, 26 in total before
            // scaling.
            rcleft.Width = imgLeftOffset + imgSize + imgLeftOffset;

            e.Graphics.FillRectangle(SystemBrushes.Window, rcleft);
            e.Graphics.DrawImage(item.ItemType.TypeImage, rcImg);

            Rectangle rcRight = e.Bounds;
            rcRight.X = rcleft.Right;
            rcRight.Width -= rcleft.Width;

            Rectangle rcText = new Rectangle(rcRight.X + avg, rcRight.Y, rcRight.Width - avg, rcRight.Height - S(1));
            Color textColor;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                textColor = SystemColors.HighlightText;
                e.Graphics.FillRectangle(SystemBrushes.Highlight, rcRight);
            }
            else
            {
                textColor = SystemColors.WindowText;
                e.Graphics.FillRectangle(SystemBrushes.Window, rcRight);
            }

            ISite itemSite = item.Component.Site;
            string text = itemSite != null ? itemSite.Name : item.Component.GetType().Name;
            TextFormatFlags flags = TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(e.Graphics, text, e.Font, rcText, textColor, flags);

            if ((e.State & DrawItemState.Focus) == DrawItemState.Focus)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, rcRight, e.ForeColor, e.BackColor);
            }
        }
    }

    private void OnListSelectedIndexChanged(object sender, EventArgs e)
    {
        // While BeginItemChange is active, selection events are ignored; EndItemChange makes a
        // single refresh instead.
        if (_itemChangeCounter == 0)
            ChangeItemSelection();
    }

    private void OnListKeyDown(object sender, KeyEventArgs e)
    {
        // Only the plain Delete key matches, because KeyData includes modifiers; Shift+Delete is
        // left to the list box.
        if (e.KeyData == Keys.Delete)
        {
            this.OnButtonDelete(sender, EventArgs.Empty);
            e.Handled = true;
        }
    }

    // PropertyGrid handlers
    private void grid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
        // A property change can rename a component, and rows draw the site name, so the whole list
        // is repainted.
        itemsListBox.Invalidate();
        if (_selectedItems != null && _selectedItems.Count == 1)
        {
            this.DisplayComponentName();
        }
    }

    // Button handlers
    private void OnButtonInsertBefore(object sender, EventArgs e)
    {
        // Wired to the Add button in the designer code; it always appends at the end of the list.
        this.InsertNewItem(this.itemsListBox.Items.Count);
        // do not put focus on the Properties grid
        this.itemsListBox.Focus();
    }

    /// <summary>
    /// Wired to the insert-before button in the designer code; it inserts a new item of the chosen
    /// type at the selected row's position.
    /// </summary>
    private void OnButtonMoveUp(object sender, EventArgs e)
    {
        if (_selectedItems != null && _selectedItems.Count == 1)
        {
            InsertNewItem(this.itemsListBox.SelectedIndex);
        }
        // do not put focus on the Properties grid
        this.itemsListBox.Focus();
    }

    /// <summary>
    /// Wired to the insert-after button in the designer code; it inserts just below the selected
    /// row, which may be the append position.
    /// </summary>
    private void OnButtonMoveNext(object sender, EventArgs e)
    {
        if (_selectedItems != null && _selectedItems.Count == 1)
        {
            InsertNewItem(this.itemsListBox.SelectedIndex + 1);
        }
        // do not put focus on the Properties grid
        this.itemsListBox.Focus();
    }

    /// <summary>
    /// Wired to the move-up button in the designer code; a single row moves one step, and several
    /// rows are gathered upward as a block.
    /// </summary>
    private void OnButtonMoveUp2(object sender, EventArgs e)
    {
        if (_selectedItems != null && _selectedItems.Count > 0)
        {
            if (_selectedItems.Count == 1)
            {
                int itemListIndex = this.itemsListBox.SelectedIndex;
                if (itemListIndex > 0)
                    MoveItem(itemListIndex, itemListIndex - 1);
            }
            else
                this.MoveMultipleItemsUp();
        }
        // do not put focus on the Properties grid
        this.itemsListBox.Focus();
    }

    /// <summary>
    /// Wired to the move-down button in the designer code; a single row moves one step unless it is
    /// already last.
    /// </summary>
    private void OnButtonMoveDown(object sender, EventArgs e)
    {
        if (_selectedItems != null && _selectedItems.Count > 0)
        {
            if (_selectedItems.Count == 1)
            {
                int itemListIndex = this.itemsListBox.SelectedIndex;
                if (itemListIndex < this.itemsListBox.Items.Count - 1)
                    MoveItem(itemListIndex, itemListIndex + 1);
            }
            else
            {
                this.MoveMultipleItemsDown();
            }
        }
        // do not put focus on the Properties grid
        this.itemsListBox.Focus();
    }

    private void OnButtonDelete(object sender, EventArgs e)
    {
        if (_selectedItems != null && _selectedItems.Count > 0)
        {
            // The selection is copied because deleting rows changes the live selection collection
            // while the loop runs.
            ListItem[] selectedItemsArray = new ListItem[_selectedItems.Count];
            _selectedItems.CopyTo(selectedItemsArray, 0);
            int itemListIndex = -1;
            try
            {
                _mainEditor.Context.OnComponentChanging();
            }
            catch (InvalidOperationException)
            {
                return;
            }
            try
            {
                for (int i = 0; i < selectedItemsArray.Length; i++)
                {
                    // After the loop this holds the index of the last deleted row, which is
                    // clamped below to pick the row to select next. Example: deleting d and e from
                    // [a,b,c,d,e] returns 3 twice; with 3 rows left it is clamped to 2, selecting
                    // c.
                    itemListIndex = this.DeleteItemListItem(selectedItemsArray[i]);
                }
            }
            finally
            {
                _mainEditor.Context.OnComponentChanged();
            }

            this.BeginItemChange();
            this.itemsListBox.ClearSelected();

            int itemsCount = this.itemsListBox.Items.Count;
            if (itemsCount > 0)
            {
                if (itemListIndex < 0)
                    itemListIndex = 0;
                if (itemListIndex >= itemsCount)
                    itemListIndex = itemsCount - 1;
                this.itemsListBox.SelectedIndex = itemListIndex;
            }

            this.EndItemChange();
        }
        // do not put focus on the Properties grid
        this.itemsListBox.Focus();
    }

    /// <summary>
    /// Scales a logical pixel value by the horizontal auto-scale factor and truncates; for example,
    /// 2 at factor 1.25 gives 2, and 18 at factor 1.5 gives 27.
    /// </summary>
    private int S(int value)
    {
        return (int)(AutoScaleFactor.Width * value);
    }

    /// <summary>
    /// One list row, pairing a component with the shared TypeItem that supplies its icon and type
    /// name.
    /// </summary>
    internal class ListItem
    {
        internal ListItem(IComponent instance, TypeItem typeItem)
        {
            _instance = instance;
            _typeItem = typeItem;
        }

        /// <summary>
        /// Clears both references once the row is removed from the list, so the row no longer holds
        /// the component.
        /// </summary>
        internal void Detach()
        {
            GC.SuppressFinalize(this);
            _instance = null;
            _typeItem = null;
        }

        internal IComponent Component { get { return _instance; } }

        internal TypeItem ItemType { get { return _typeItem; } }

        IComponent _instance;
        private TypeItem _typeItem;
    }
}
