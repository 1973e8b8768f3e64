using System.ComponentModel;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A group of items on a ribbon tab, shown side by side above the group's caption.
    /// </summary>
    public partial class RibbonGroup : RibbonItem
    {
        private readonly RibbonItemCollection _items;
        private string _groupKeyTip = string.Empty;
        private string _groupToolTip = string.Empty;
        private Image _image;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonGroup"/> class.
        /// </summary>
        public RibbonGroup()
        {
            _items = new RibbonItemCollection(this);
        }

        /// <summary>
        /// Gets the items of the group.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets the key tip of the group.
        /// </summary>
        [DefaultValue("")]
        public string GroupKeyTip
        {
            get { return _groupKeyTip; }
            set { _groupKeyTip = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the tooltip of the group's caption.
        /// </summary>
        [DefaultValue("")]
        public string GroupToolTip
        {
            get { return _groupToolTip; }
            set { _groupToolTip = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the image of the group.
        /// </summary>
        [DefaultValue(null)]
        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }

        /// <summary>
        /// Gives a group made by a designer its first text.
        /// </summary>
        internal void InitializeNew()
        {
            Text = "Group";
        }

        internal override Element CreateElement()
        {
            XRibbonGroup group = new XRibbonGroup(this);
            foreach (RibbonItem item in Items)
            {
                group.ContentPanel.Children.Add(item.XRibbonElement);
            }
            return group;
        }

        internal override Element CreateBarElement()
        {
            return new RibbonGroupElement(this);
        }

        internal override void UpdateBarElement()
        {
            base.UpdateBarElement();
            ((RibbonGroupElement)BarElement).Update();
        }

        internal override void OnTreeChanged(bool structure)
        {
            if (structure && HasBarElement)
            {
                ((RibbonGroupElement)BarElement).Update();
            }
            if (structure && HasElement)
            {
                // the group's view shows the elements of its items, in order
                ElementList content = ((XRibbonGroup)XRibbonElement).ContentPanel.Children;
                content.Clear();
                foreach (RibbonItem item in Items)
                {
                    content.Add(item.XRibbonElement);
                }
            }
            base.OnTreeChanged(structure);
        }
    }

    /// <summary>
    /// The element of a <see cref="RibbonGroup"/>: its items in a row above its caption.
    /// </summary>
    internal class RibbonGroupElement : ColumnPanel
    {
        private readonly RibbonGroup _group;
        private readonly RowPanel _itemsPanel = new RowPanel(RibbonBarElement.RowStyle);
        private readonly TextElement _caption = new TextElement(RibbonBarElement.CaptionStyle);

        internal RibbonGroupElement(RibbonGroup group)
        {
            _group = group;
            Style = RibbonBarElement.GroupStyle;
            Children.Add(_itemsPanel);
            Children.Add(_caption);
        }

        internal RowPanel ItemsPanel
        {
            get { return _itemsPanel; }
        }

        internal TextElement Caption
        {
            get { return _caption; }
        }

        internal void Update()
        {
            _caption.Text = _group.Text;
            _itemsPanel.Children.Clear();
            foreach (RibbonItem item in _group.Items)
            {
                if (item.BarElement != null)
                    _itemsPanel.Children.Add(item.BarElement);
            }
            SetDirty();
        }
    }
}
