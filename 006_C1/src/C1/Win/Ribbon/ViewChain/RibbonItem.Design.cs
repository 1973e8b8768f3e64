using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using C1.Framework;

namespace C1.Win.Ribbon
{
    public partial interface IRibbonItem
    {
        /// <summary>The element that shows the item (for a control, its root element).</summary>
        Element ThisElement { get; }

        /// <summary>The caption of the designer's collection editor for one of the item's child lists.</summary>
        string GetEditorCaption(ItemListType list);

        /// <summary>The kinds of item the designer's collection editor adds to one of the item's child lists.</summary>
        Type[] GetEditorNewItemTypes(ItemListType list);
    }

    /// <summary>What the designer's collection editors show for a list of ribbon items.</summary>
    internal static class CollectionEditorInfo
    {
        /// <summary>The kinds of item the designers add to a group, a menu, a toolbar or a pane.</summary>
        internal static readonly Type[] ItemTypes =
        {
            typeof(RibbonButton), typeof(RibbonCheckBox), typeof(RibbonRadioButton), typeof(RibbonColorPicker),
            typeof(RibbonComboBox), typeof(RibbonDatePicker), typeof(RibbonFontComboBox), typeof(RibbonGallery),
            typeof(RibbonLabel), typeof(RibbonMenu), typeof(RibbonNumericBox), typeof(RibbonProgressBar),
            typeof(RibbonSeparator), typeof(RibbonSplitButton), typeof(RibbonTextBox), typeof(RibbonTimePicker),
            typeof(RibbonToggleButton), typeof(RibbonTrackBar),
        };

        /// <summary>"Owner.List Collection Editor": the owner's name (or text) and the name of the property that holds the list.</summary>
        internal static string GetCaption(IRibbonItem owner, ItemListType list)
        {
            RibbonItemCollectionBase items = owner.GetItems(list);
            string listName = list.ToString();
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(owner))
            {
                if (items != null && typeof(RibbonItemCollectionBase).IsAssignableFrom(pd.PropertyType) && pd.GetValue(owner) == items)
                {
                    listName = pd.Name;
                    break;
                }
            }
            string ownerName = string.IsNullOrEmpty(owner.Name) ? owner.TextLabel : owner.Name;
            return string.IsNullOrEmpty(ownerName) ? listName + " Collection Editor" : ownerName + "." + listName + " Collection Editor";
        }
    }

    public abstract partial class RibbonItem
    {
        private string _description = string.Empty;

        Element IRibbonItem.ThisElement
        {
            get { return XRibbonElement; }
        }

        /// <summary>Gets the part that holds the item (its group, menu, toolbar or gallery).</summary>
        internal IRibbonItem ItemOwner
        {
            get { return ((IRibbonItem)this).Owner; }
        }

        /// <summary>Gets the control the item is on (the ribbon or the status bar), as its designer reaches it, or null.</summary>
        internal IRibbonControl RibbonControl
        {
            get { return ((IRibbonItem)this).RibbonControl; }
        }

        /// <summary>The item's line in a designer's collection editor: its text (empty: the editor shows its name and kind).</summary>
        internal virtual string GetCollectionEditorDisplayText()
        {
            return ((IRibbonItem)this).TextLabel;
        }

        string IRibbonItem.GetEditorCaption(ItemListType list)
        {
            return CollectionEditorInfo.GetCaption(this, list);
        }

        Type[] IRibbonItem.GetEditorNewItemTypes(ItemListType list)
        {
            return GetEditorNewItemTypes(list);
        }

        /// <summary>The kinds of item the designer's collection editor adds to one of the item's child lists.</summary>
        internal virtual Type[] GetEditorNewItemTypes(ItemListType list)
        {
            return CollectionEditorInfo.ItemTypes;
        }

        /// <summary>Gets or sets the item's description.</summary>
        [DefaultValue("")]
        public string Description
        {
            get { return _description; }
            set { _description = value ?? string.Empty; }
        }

        /// <summary>
        /// Gives an item made by a designer its first text, the name of its kind ("Button", "CheckBox"...), before
        /// it joins <paramref name="items"/> (null where the list is not known yet). Edit boxes, bars, toolbars and
        /// separators show no text of their own and keep theirs empty.
        /// </summary>
        internal void InitializeNew(RibbonItemCollectionBase items)
        {
            if (this is RibbonEditBoxBase || this is RibbonProgressBar || this is RibbonItemContainer || this is RibbonSeparator)
                return;
            string kind = GetType().Name;
            Text = kind.StartsWith("Ribbon", StringComparison.Ordinal) && kind.Length > 6 ? kind.Substring(6) : kind;
        }

        /// <summary>
        /// Empties the item's child lists (their own children first) as designer changes, each bracketed by the
        /// designer's change notifications; the removed items are disposed.
        /// </summary>
        internal void ClearCollectionsOnDesignSurface(IRibbonClientDesigner designer)
        {
            foreach (ItemListType list in new[] { ItemListType.Items, ItemListType.RightPaneItems, ItemListType.ExtraItems })
            {
                RibbonItemCollectionBase items = GetItems(list);
                if (items == null || items.Count == 0)
                    continue;
                foreach (RibbonItem item in items)
                    item.ClearCollectionsOnDesignSurface(designer);
                PropertyDescriptor pd = TypeDescriptor.GetProperties(this)[list.ToString()];
                if (designer != null && pd != null && !designer.Changing(this, pd))
                    continue;
                items.ClearAndDispose();
                if (designer != null && pd != null)
                    designer.Changed(this, pd);
            }
        }

        /// <summary>
        /// Creates the item that an XML node describes: the node's "type" attribute names the item's class (a ribbon
        /// item class of this assembly), its "id" the item's name, and "text" its text.
        /// </summary>
        internal static RibbonItem Create(System.Xml.XmlNode node, IRibbonControl control)
        {
            string typeName = XmlUtil.Read(node, "type", string.Empty);
            Type type = typeName.Length > 0 ? typeof(RibbonItem).Assembly.GetType(typeof(RibbonItem).Namespace + "." + typeName) : null;
            if (type == null || !typeof(RibbonItem).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            RibbonItem item = (RibbonItem)Activator.CreateInstance(type);
            item.Name = XmlUtil.Read(node, "id", string.Empty);
            item.Text = XmlUtil.Read(node, "text", item.Text);
            return item;
        }
    }

    public abstract partial class XRibbonElement
    {
        /// <summary>
        /// Lays the item's text out on one line before it is edited in place; the elements of this view show their
        /// text on one line already, so there is nothing to change.
        /// </summary>
        internal void UnwrapText()
        {
        }
    }

    public abstract partial class RibbonItem
    {
        /// <summary>Gets the group the item stands in (through its toolbars and menus), or null.</summary>
        internal RibbonGroup GroupDirect
        {
            get
            {
                IRibbonItem owner = ((IRibbonItem)this).Owner;
                while (owner != null && !(owner is RibbonGroup))
                    owner = owner.Owner;
                return (RibbonGroup)owner;
            }
        }

        /// <summary>Gets the tab the item (or group) stands in, or null.</summary>
        internal RibbonTab TabDirect
        {
            get
            {
                IRibbonItem owner = ((IRibbonItem)this).Owner;
                while (owner != null && !(owner is RibbonTab))
                    owner = owner.Owner;
                return (RibbonTab)owner;
            }
        }
    }

    /// <summary>
    /// The designer's questions to an item's element, for the elements that are no <see cref="XRibbonElement"/>
    /// (a group's, a tab's, a contextual tab group's).
    /// </summary>
    internal static class RibbonElementQueries
    {
        /// <summary>Whether an item dropped or pasted on the element joins its items: a group takes any item.</summary>
        internal static bool CanAcceptDrop(this Element target, Element dropped)
        {
            XRibbonElement x = target as XRibbonElement;
            if (x == null)
                return target is XRibbonGroup;
            XRibbonElement d = dropped as XRibbonElement;
            return d != null && x.CanAcceptDrop(d);
        }

        /// <summary>Whether the element shows an image the designer can change.</summary>
        internal static bool SupportsImageProperty(this Element target)
        {
            XRibbonElement x = target as XRibbonElement;
            return x != null && x.SupportsImageProperty();
        }

        /// <summary>Whether the element's item can be put on the Quick Access Toolbar.</summary>
        internal static bool CanBeAddedToQat(this Element target)
        {
            XRibbonElement x = target as XRibbonElement;
            return x != null && x.CanBeAddedToQat;
        }
    }

    public partial class MellaRa
    {
        Element IRibbonItem.ThisElement
        {
            get { return Element; }
        }
    }

    public partial class C1StatusBar
    {
        Element IRibbonItem.ThisElement
        {
            get { return XStatusBar; }
        }
    }

    /// <summary>
    /// A check box: a click checks or unchecks it.
    /// </summary>
    public class RibbonCheckBox : RibbonItem
    {
        private bool _checked;

        /// <summary>Occurs when <see cref="Checked"/> changes.</summary>
        public event EventHandler CheckedChanged;

        /// <summary>Gets or sets whether the box is checked.</summary>
        [DefaultValue(false)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                if (HasElement)
                    ((XRibbonCheckBox)XRibbonElement).CheckButton.Checked = value;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Element CreateElement()
        {
            return new XRibbonCheckBox(this);
        }

        internal override void UpdateElement()
        {
            XRibbonCheckBox e = (XRibbonCheckBox)XRibbonElement;
            e.Update(Text);
            e.CheckButton.Checked = _checked;
        }
    }

    /// <summary>
    /// The element of a <see cref="RibbonCheckBox"/>: its button (<see cref="CheckButton"/>) shows the check glyph
    /// (child <see cref="CheckButtonElement.CheckBoxIndex"/>) and the text.
    /// </summary>
    public class XRibbonCheckBox : XRibbonElement
    {
        private readonly Button _button = new Button();
        private readonly ImageElement _glyph = new ImageElement();
        private readonly LabelElement _label;

        internal XRibbonCheckBox(IRibbonItem item)
            : base(item)
        {
            _label = new LabelElement(this);
            _button.Children.Add(_glyph);
            _button.Children.Add(_label);
            _button.CheckBoxIndex = 0;
            Children.Add(_button);
            _glyph.Image = _button.GetCheckboxImage(CheckBoxState.UncheckedNormal);
        }

        /// <summary>The clickable part.</summary>
        internal CheckButtonElement CheckButton
        {
            get { return _button; }
        }

        internal void Update(string text)
        {
            _label.Text = text;
            Invalidate();
        }

        private sealed class Button : CheckButtonElement
        {
            public override Image GetCheckboxImage(CheckBoxState state)
            {
                Bitmap bmp = new Bitmap(13, 13);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    CheckBoxRenderer.DrawCheckBox(g, Point.Empty, state);
                }
                return bmp;
            }

            protected override void OnCheckedChanged()
            {
                XRibbonCheckBox owner = (XRibbonCheckBox)Parent;
                Image old = owner._glyph.Image;
                owner._glyph.Image = GetCheckboxImage(Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
                if (old != null)
                    old.Dispose();
                RibbonCheckBox item = owner.RibbonItem as RibbonCheckBox;
                if (item != null)
                    item.Checked = Checked;
            }
        }
    }
}
