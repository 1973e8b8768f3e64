using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The pane of the application button: its items in a scrolling column, the right pane's items
    /// (recent items) beside them, and the extra items in a row below.
    /// </summary>
    internal class AppButtonPane : XRibbonDropDownPane
    {
        private readonly ScrollablePanel _scroll = new ScrollablePanel();
        private readonly ColumnPanel _items = new ColumnPanel();
        private readonly ColumnPanel _right = new ColumnPanel();
        private readonly RowPanel _extra = new RowPanel();

        internal AppButtonPane(AppButtonDropDown owner)
            : base(owner)
        {
            RowPanel main = new RowPanel();
            _scroll.Children.Add(_items);
            main.Children.Add(_scroll);
            main.Children.Add(_right);
            Children.Add(main);
            Children.Add(_extra);
        }

        /// <summary>The pane's background colour.</summary>
        internal Color BackColor
        {
            get { return Style != null ? Style.BackColor : Color.Empty; }
            set
            {
                if (Style != null)
                    Style.BackColor = value;
                Invalidate();
            }
        }

        /// <summary>How far the items column is scrolled, in pixels.</summary>
        internal int ScrollOffset
        {
            get { return _scroll.ScrollPosition.Y; }
            set { _scroll.ScrollPosition = new Point(0, value); }
        }

        internal override ElementList GetItemList(ItemListType listType)
        {
            switch (listType)
            {
                case ItemListType.Items:
                    return _items.Children;
                case ItemListType.RightPaneItems:
                    return _right.Children;
                default:
                    return _extra.Children;
            }
        }

        internal override void ApplyStyleSet(XStyleSet styleSet)
        {
            foreach (ElementList list in new[] { _items.Children, _right.Children, _extra.Children })
            {
                foreach (Element e in list)
                {
                    XRibbonElement x = e as XRibbonElement;
                    if (x != null)
                        x.ApplyStyle2(styleSet);
                }
            }
        }

        /// <summary>Lays the pane out and draws it again (its items changed while it is open).</summary>
        internal void RefreshPane()
        {
            SetDirty();
            Invalidate();
        }
    }

    /// <summary>The popup of the application button.</summary>
    internal class AppButtonAccessible : ContainerStateData
    {
        internal AppButtonAccessible(AppButtonDropDown owner)
            : base(owner)
        {
            _autoclose = true;
        }

        internal override XView CreateView()
        {
            return new HoverHandler();
        }

        /// <summary>The view of the application menu.</summary>
        internal class HoverHandler : ScrollableView
        {
            /// <summary>With nothing under the mouse, the pane's items lose their hot state.</summary>
            internal void UpdateHover()
            {
                if (HoveredElement == null && Element != null)
                    ClearHot(Element);
            }

            /// <summary>The element's children, all the way down, lose their hot state.</summary>
            internal static void ClearHot(Element e)
            {
                foreach (Element child in e.Children)
                {
                    child.IsHot = false;
                    ClearHot(child);
                }
            }
        }
    }
}
