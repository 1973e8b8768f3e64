using System.Collections.Generic;
using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon's quick access toolbar: a row of links to items of the ribbon's groups, above
    /// the tabs or below the groups. A click on a link clicks the item.
    /// </summary>
    public partial class RibbonQat : RibbonItemContainer
    {
        private readonly RibbonQatItemCollection _items;
        private readonly RibbonQatItemCollection _menuItems;
        private readonly RibbonItemCollection _customMenuButtons;
        private readonly RibbonBarElement _bar;
        private bool _belowRibbon;

        internal RibbonQat(RibbonBarElement bar)
        {
            _bar = bar;
            _items = new RibbonQatItemCollection(this);
            _menuItems = new RibbonQatItemCollection(this);
            _customMenuButtons = new RibbonItemCollection(this);
        }

        /// <summary>
        /// Gets the items offered in the toolbar's menu, where the user puts them on the toolbar or takes them off.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonQatItemCollection MenuItems
        {
            get { return _menuItems; }
        }

        /// <summary>
        /// Gets the buttons of the toolbar's menu that run commands of their own (shown under its items).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection CustomMenuButtons
        {
            get { return _customMenuButtons; }
        }

        /// <summary>
        /// Gets the items linked into the toolbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RibbonQatItemCollection Items
        {
            get { return _items; }
        }

        internal override RibbonItemCollectionBase ContainerItems
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets whether the toolbar is shown below the groups instead of above the tabs.
        /// </summary>
        [DefaultValue(false)]
        public bool BelowRibbon
        {
            get { return _belowRibbon; }
            set
            {
                if (_belowRibbon != value)
                {
                    _belowRibbon = value;
                    OnChanged(true);
                }
            }
        }

        internal override Element CreateElement()
        {
            return new XRibbonQat(this);
        }

        internal override void UpdateElement()
        {
            base.UpdateElement();
            ((XRibbonQat)XRibbonElement).RefreshItems();
        }

        internal override Element CreateBarElement()
        {
            return new RowPanel(RibbonBarElement.RowStyle);
        }

        /// <summary>
        /// Shows one button per linked item, in the item's current state; a click on it clicks
        /// the item. The buttons are built again only when the list of links changed.
        /// </summary>
        internal override void UpdateBarElement()
        {
            base.UpdateBarElement();
            ElementList row = BarElement.Children;
            bool same = row.Count == _items.Count;
            for (int i = 0; same && i < row.Count; i++)
            {
                same = ((RibbonBarButton)row[i]).RibbonItem == _items[i];
            }
            if (!same)
            {
                List<Element> old = new List<Element>(row);
                row.Clear();
                foreach (Element e in old)
                {
                    e.Dispose();
                }
                foreach (RibbonItem item in _items)
                {
                    row.Add(new RibbonBarButton(item));
                }
            }
            for (int i = 0; i < row.Count; i++)
            {
                RibbonItem item = _items[i];
                RibbonButton button = item as RibbonButton;
                Element link = row[i];
                ((RibbonBarButton)link).Update(button != null ? button.SmallImage : null, button != null && button.SmallImage != null ? string.Empty : item.Text);
                link.Enabled = item.Enabled;
                link.Visible = item.Visible;
                link.ToolTip = item.Text;
            }
            BarElement.Visible = Visible && _items.Count > 0;
        }

        internal override void OnTreeChanged(bool structure)
        {
            if (HasElement)
                UpdateElement();
            if (_bar != null)
            {
                UpdateBarElement();
                _bar.OnQatChanged();
            }
        }
    }
}
