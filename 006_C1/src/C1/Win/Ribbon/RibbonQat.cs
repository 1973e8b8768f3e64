using System.Collections.Generic;
using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon's quick access toolbar: a row of links to items of the ribbon's groups, above
    /// the tabs or below the groups. A click on a link clicks the item.
    /// </summary>
    public class RibbonQat : RibbonItem
    {
        private readonly RibbonQatItemCollection _items;
        private readonly RibbonBarElement _bar;
        private bool _belowRibbon;

        internal RibbonQat(RibbonBarElement bar)
        {
            _bar = bar;
            _items = new RibbonQatItemCollection(this);
        }

        /// <summary>
        /// Gets the items linked into the toolbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonQatItemCollection Items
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
            return new RowPanel(RibbonBarElement.RowStyle);
        }

        /// <summary>
        /// Builds one button per linked item; a click on it clicks the item.
        /// </summary>
        internal override void UpdateElement()
        {
            base.UpdateElement();
            ElementList row = XRibbonElement.Children;
            List<Element> old = new List<Element>(row);
            row.Clear();
            foreach (Element e in old)
            {
                e.Dispose();
            }
            foreach (RibbonItem item in _items)
            {
                RibbonButton button = item as RibbonButton;
                XRibbonButton link = new XRibbonButton(item);
                link.Update(button != null ? button.SmallImage : null, button != null && button.SmallImage != null ? string.Empty : item.Text);
                link.Enabled = item.Enabled;
                link.Visible = item.Visible;
                link.ToolTip = item.Text;
                row.Add(link);
            }
            XRibbonElement.Visible = Visible && _items.Count > 0;
        }

        internal override void OnTreeChanged(bool structure)
        {
            UpdateElement();
            _bar.OnQatChanged();
        }
    }
}
