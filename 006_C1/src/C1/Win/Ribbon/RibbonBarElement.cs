using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A plain view of ribbon items: the quick access toolbar, the row of tab headers and the groups
    /// of the selected tab, shown through the items' bar elements. It holds its tabs and the selection,
    /// so any view can host it (the ribbon control itself is laid out by the view chain's RibbonLayout).
    /// </summary>
    internal class RibbonBarElement : ColumnPanel
    {
        internal static readonly Style ItemStyle = new Style
        {
            Padding = new Thickness(4, 2, 4, 2),
            ChildSpacing = new Size(3, 0),
            VerticalAlignment = Alignment.Center,
            Hot = new Style { BackColor = Color.FromArgb(0xFC, 0xE4, 0x9C) },
            Pressed = new Style { BackColor = Color.FromArgb(0xF8, 0xB8, 0x4C) },
        };
        internal static readonly Style TabStyle = new Style(ItemStyle) { Padding = new Thickness(10, 3, 10, 3) };
        internal static readonly Style SelectedTabStyle = new Style(TabStyle) { BackColor = Color.White, BorderColor = Color.FromArgb(0x8D, 0xB2, 0xE3), Border = new Thickness(1, 1, 1, 0) };
        internal static readonly Style RowStyle = new Style { ChildSpacing = new Size(2, 0) };
        internal static readonly Style CaptionStyle = new Style { HorizontalAlignment = Alignment.Center, ForeColor = Color.DimGray, Padding = new Thickness(2) };
        internal static readonly Style GroupStyle = new Style { Padding = new Thickness(3), BorderColor = Color.FromArgb(0xC5, 0xD2, 0xDF), Border = new Thickness(0, 0, 1, 0) };

        private readonly RibbonTabCollection _tabs;
        private readonly RowPanel _tabRow = new RowPanel(new Style { ChildSpacing = new Size(1, 0) });
        private readonly RowPanel _groupRow = new RowPanel(new Style { BackColor = Color.White, BorderColor = Color.FromArgb(0x8D, 0xB2, 0xE3), Border = new Thickness(1) });
        private readonly RibbonQat _qat;
        private RibbonTab _selectedTab;

        internal RibbonBarElement(IRibbonItem owner)
        {
            _tabs = new RibbonTabCollection(owner, this);
            _qat = new RibbonQat(this);
            _qat.SetOwner(owner);
            Style = new Style { BackColor = Color.FromArgb(0xDF, 0xE9, 0xF5), HorizontalAlignment = Alignment.Stretch };
            Children.Add(_qat.BarElement);
            Children.Add(_tabRow);
            Children.Add(_groupRow);
        }

        internal RibbonQat Qat
        {
            get { return _qat; }
        }

        /// <summary>
        /// Places the quick access toolbar above the tab row or below the groups.
        /// </summary>
        internal void OnQatChanged()
        {
            Element row = _qat.BarElement;
            Children.Remove(row);
            Children.Insert(_qat.BelowRibbon ? Children.Count : 0, row);
            Relayout();
        }

        internal RibbonTabCollection Tabs
        {
            get { return _tabs; }
        }

        internal RowPanel TabRow
        {
            get { return _tabRow; }
        }

        internal RowPanel GroupRow
        {
            get { return _groupRow; }
        }

        /// <summary>
        /// The tab whose groups are shown; setting a tab that is not in the ribbon is ignored.
        /// </summary>
        internal RibbonTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (value == _selectedTab || (value != null && !_tabs.Contains(value)))
                {
                    return;
                }
                RibbonTab old = _selectedTab;
                _selectedTab = value;
                if (old != null && old.HasBarElement)
                {
                    old.UpdateBarElement();
                }
                if (value != null)
                {
                    value.UpdateBarElement();
                }
                ShowGroups();
            }
        }

        /// <summary>
        /// Rebuilds the tab row; a selected tab that left the ribbon gives way to the first visible tab.
        /// </summary>
        internal void OnTabsChanged()
        {
            _tabRow.Children.Clear();
            foreach (RibbonTab tab in _tabs)
            {
                _tabRow.Children.Add(tab.BarElement);
            }
            if (_selectedTab == null || !_tabs.Contains(_selectedTab) || !_selectedTab.Visible)
            {
                RibbonTab old = _selectedTab;
                _selectedTab = null;
                if (old != null && old.HasBarElement)
                {
                    old.UpdateBarElement();
                }
                SelectedTab = FirstVisibleTab(null);
            }
            ShowGroups();
        }

        internal void OnTabChanged(RibbonTab tab, bool structure)
        {
            if (tab == _selectedTab && !tab.Visible)
            {
                OnTabsChanged();
            }
            else if (tab == _selectedTab && structure)
            {
                ShowGroups();
            }
            else
            {
                Relayout();
            }
        }

        /// <summary>
        /// The first visible tab other than the given one, or null.
        /// </summary>
        internal RibbonTab FirstVisibleTab(RibbonTab except)
        {
            foreach (RibbonTab tab in _tabs)
            {
                if (tab != except && tab.Visible)
                {
                    return tab;
                }
            }
            return null;
        }

        private void ShowGroups()
        {
            _groupRow.Children.Clear();
            if (_selectedTab != null)
            {
                foreach (RibbonGroup group in _selectedTab.Groups)
                {
                    _groupRow.Children.Add(group.BarElement);
                }
            }
            Relayout();
        }

        /// <summary>
        /// Lays the ribbon out again; the quick access toolbar's links take their items' state.
        /// </summary>
        private void Relayout()
        {
            _qat.UpdateBarElement();
            SetDirty();
            XView view = HostControl as XView;
            if (view != null)
            {
                view.PerformElementLayout();
            }
        }
    }
}
