using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// An item that shows other items in one row (an entry of a list, e.g. a picture and a caption side by side).
    /// </summary>
    public class RibbonListItem : RibbonItem
    {
        private readonly RibbonItemCollection _items;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonListItem"/> class.
        /// </summary>
        public RibbonListItem()
        {
            _items = new RibbonItemCollection(this);
        }

        /// <summary>Gets the items shown in the row.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection Items
        {
            get { return _items; }
        }

        internal override RibbonItemCollectionBase GetItems(ItemListType list)
        {
            return list == ItemListType.Items ? _items : null;
        }

        internal override ElementList GetElements(ItemListType list)
        {
            return list == ItemListType.Items ? XRibbonElement.Children : null;
        }

        internal override Element CreateElement()
        {
            return new XRibbonListItem(this);
        }

        /// <summary>The row shows the elements of the items, in order.</summary>
        internal override void OnTreeChanged(bool structure)
        {
            if (structure && HasElement)
            {
                ElementList row = XRibbonElement.Children;
                row.Clear();
                foreach (RibbonItem item in _items)
                    row.Add(item.XRibbonElement);
            }
            base.OnTreeChanged(structure);
        }
    }

    /// <summary>The element of a <see cref="RibbonListItem"/>: its items' elements side by side.</summary>
    public class XRibbonListItem : XRibbonElement
    {
        internal XRibbonListItem(RibbonListItem item)
            : base(item)
        {
            Orientation = Orientation.Horizontal;
        }
    }
}
