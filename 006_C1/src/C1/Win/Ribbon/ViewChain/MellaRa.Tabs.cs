namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon's state its tab headers read.
    /// </summary>
    public partial class MellaRa
    {
        private int _tabTextPadding = -1;
        private IsMaximized _tabHeaders;

        /// <summary>The tab headers (the row of tabs and the contextual groups' rows).</summary>
        internal IsMaximized TabHeaderPanel
        {
            get { return _tabHeaders ??= new IsMaximized(this); }
        }

        /// <summary>
        /// Gets or sets whether a collapsed group keeps its collapsed layout in its popup instead of
        /// taking narrower sizings until it fits the screen.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool RestrictedGroupSizing { get; set; }

        /// <summary>
        /// While set on a minimized ribbon, picking a tab through the layout is ignored (a clicked tab sets it
        /// while it hands its selection on).
        /// </summary>
        internal bool KeepMinimized { get; set; }

        /// <summary>True while a tab rebuilds its groups (XRibbonTab.RefreshGroups).</summary>
        internal bool IsRebuildingGroups { get; set; }

        /// <summary>
        /// Horizontal padding on each side of a tab's text, in device pixels (the tab row narrows
        /// it when the tabs don't fit); 6 logical pixels unless set.
        /// </summary>
        internal int TabTextPadding
        {
            get { return _tabTextPadding >= 0 ? _tabTextPadding : ((ISupportDpi)this).LogicalToDeviceUnits(6); }
            set { _tabTextPadding = value; }
        }

        /// <summary>Whether the tabs that have an icon show only it (when even narrowed text doesn't fit).</summary>
        internal bool TabIconsOnly { get; set; }

        /// <summary>Closes every open popup of the ribbon (menus, galleries, dropped-down groups).</summary>
        internal void CloseAllPopups()
        {
            while (ContainerStateData.Current != null)
                ContainerStateData.Current.Close();
        }
    }
}
