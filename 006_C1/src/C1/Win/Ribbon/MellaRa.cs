using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon control: a row of tabs docked at the top of a form, each tab showing its groups
    /// of buttons (laid out by the view chain's <see cref="RibbonLayout"/>).
    /// </summary>
    [ToolboxItem(true)]
    [LicenseProvider(typeof(LicenseProvider))]
    public partial class MellaRa : RibbonControl, IRibbonItem, IRibbonControl, ISupportInitialize, ISupportDpi
    {
        private readonly RibbonTabCollection _tabs;
        private readonly RibbonQat _qat;
        private int _initializing;

        /// <summary>
        /// Initializes a new instance of the <see cref="MellaRa"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MellaRa()
        {
            // The license is validated before any state is built.
            C1.Util.Licensing.ProviderInfo.Validate(typeof(MellaRa), this);
            _tabs = new RibbonTabCollection(this);
            _qat = new RibbonQat(null);
            _qat.SetOwner(this);
            Dock = DockStyle.Top;
            AutoSizeElement = AutoSizeElement.Width;
            Element = new RibbonLayout(this);
        }

        /// <summary>
        /// Gets the tabs of the ribbon.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonTabCollection Tabs
        {
            get { return _tabs; }
        }

        /// <summary>
        /// Gets the quick access toolbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonQat Qat
        {
            get { return _qat; }
        }

        /// <summary>
        /// Gets or sets the tab whose groups are shown.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RibbonTab SelectedTab
        {
            get
            {
                XRibbonTab tab = LayoutRoot.SelectedTab;
                return tab != null ? tab.TabItem : null;
            }
            set { LayoutRoot.SelectedTab = value != null && _tabs.Contains(value) ? value.XRibbonTab : null; }
        }

        /// <summary>
        /// Selects the first visible tab other than the given one (the one about to be removed).
        /// </summary>
        internal void SelectFirstVisibleTab(RibbonTab except)
        {
            foreach (RibbonTab tab in _tabs)
            {
                if (tab != except && tab.Visible)
                {
                    SelectedTab = tab;
                    return;
                }
            }
            SelectedTab = null;
        }

        /// <summary>
        /// The ribbon is as high as its tab row and groups.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Element layout = Element;
            if (layout != null && Height != layout.Height && layout.Height > 0)
            {
                Height = layout.Height;
            }
        }

        /// <summary>
        /// The tab headers show the tabs' elements in order, the pages are built again, and a tab is selected
        /// (unless the ribbon is minimized).
        /// </summary>
        internal void OnTabsChanged()
        {
            if (_initializing > 0)
            {
                return;
            }
            ElementList headers = TabHeaderPanel.MainTabPanel.Children;
            headers.Clear();
            foreach (RibbonTab tab in _tabs)
            {
                headers.Add(tab.XRibbonElement);
                tab.RefreshGroups();
            }
            LayoutRoot.RebuildPages();
            LayoutRoot.EnsureTabSelection();
            UpdateState(false, true);
        }

        void ISupportInitialize.BeginInit()
        {
            _initializing++;
        }

        void ISupportInitialize.EndInit()
        {
            if (--_initializing == 0)
            {
                OnTabsChanged();
            }
        }

        IRibbonItem IRibbonItem.Owner
        {
            get { return null; }
        }

        RibbonControl IRibbonItem.RibbonControl
        {
            get { return this; }
        }

        bool IRibbonItem.Initializing
        {
            get { return _initializing > 0; }
        }
    }
}
