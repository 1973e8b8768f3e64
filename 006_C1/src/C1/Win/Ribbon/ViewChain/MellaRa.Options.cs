using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// How a ribbon shows its groups: in full (large and small items in rows) or simplified (one
    /// row of small items).
    /// </summary>
    public enum ViewMode
    {
        Full,
        Simplified,
    }

    public partial class MellaRa
    {
        private ViewMode _viewMode;

        /// <summary>Occurs after the ribbon was minimized or restored.</summary>
        public event EventHandler MinimizedChanged;

        /// <summary>Occurs after the quick access toolbar changed its place or its items.</summary>
        public event EventHandler QatLayoutChanged;

        /// <summary>Gets or sets whether a right click on an item shows the ribbon's context menu.</summary>
        [DefaultValue(true)]
        public bool AllowContextMenu { get; set; } = true;

        /// <summary>Gets or sets whether the user can minimize the ribbon to its tab row.</summary>
        [DefaultValue(true)]
        public bool AllowMinimize { get; set; } = true;

        /// <summary>Gets or sets whether the user can switch the ribbon to its simplified view.</summary>
        [DefaultValue(false)]
        public bool AllowSimplifiedView { get; set; }

        /// <summary>Gets or sets whether the tab row is hidden (the groups of the selected tab stay).</summary>
        [DefaultValue(false)]
        public bool HideTabHeaderRow { get; set; }

        /// <summary>Gets or sets whether the headers of the contextual tab groups are shown above their tabs.</summary>
        [DefaultValue(true)]
        public bool ShowContextualGroupsHeaders { get; set; } = true;

        /// <summary>Gets or sets how the ribbon shows its groups.</summary>
        [DefaultValue(ViewMode.Full)]
        public ViewMode ViewMode
        {
            get { return _viewMode; }
            set
            {
                if (_viewMode != value)
                {
                    _viewMode = value;
                    LayoutRoot.OnViewModeChanged();
                    UpdateState(true, true);
                }
            }
        }

        /// <summary>Gets whether the ribbon is minimized to its tab row.</summary>
        [Browsable(false)]
        public bool Minimized
        {
            get { return LayoutRoot.IsHidden; }
        }

        /// <summary>Gets whether the tab row is hidden.</summary>
        internal bool TabHeaderHidden
        {
            get { return HideTabHeaderRow; }
        }

        /// <summary>Gets whether the groups of the selected tab are shown (not while minimized).</summary>
        internal bool ShowContentArea
        {
            get { return !LayoutRoot.IsHidden; }
        }

        /// <summary>Gets whether the ribbon is initializing (between BeginInit and EndInit).</summary>
        internal override bool Initializing
        {
            get { return _initializing > 0; }
        }

        /// <summary>Gets whether the layout is held back (while the ribbon initializes).</summary>
        internal bool IsUpdating
        {
            get { return _initializing > 0; }
        }

        /// <summary>Gets whether the ribbon is being resized by its host form.</summary>
        internal bool IsSizing { get; set; }

        /// <summary>Gets the form the ribbon is on.</summary>
        internal Form OwnerForm
        {
            get { return FindForm(); }
        }

        /// <summary>Gets the form the ribbon is on (the ribbon form when it draws the title bar).</summary>
        internal Form HostForm
        {
            get { return FindForm(); }
        }

        /// <summary>Gets whether the ribbon draws its form's title bar (only on a ribbon form).</summary>
        internal bool HasTitleBar
        {
            get { return FindForm() is MellaRaForm; }
        }

        /// <summary>Whether the ribbon can measure and lay out its elements now.</summary>
        internal bool CanUpdateLayout()
        {
            return _initializing == 0 && !IsDisposed;
        }

        /// <summary>Selects the first visible tab.</summary>
        internal void SelectFirstTab()
        {
            SelectFirstVisibleTab(null);
        }

        /// <summary>
        /// Marks the layout (and with <paramref name="restyle"/> the styles) out of date; with
        /// <paramref name="now"/> the ribbon lays out at once, else when it next paints.
        /// </summary>
        internal override void UpdateState(bool restyle, bool now = false)
        {
            if (restyle)
            {
                StylesDirty = true;
            }
            LayoutRoot.SetDirty();
            if (now && _initializing == 0)
            {
                PerformElementLayout();
            }
            Invalidate();
        }

        internal void OnMinimizedChanged()
        {
            MinimizedChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnQatLayoutChanged()
        {
            QatLayoutChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
