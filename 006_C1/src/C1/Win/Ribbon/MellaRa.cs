using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The ribbon control: a row of tabs docked at the top of a form, each tab showing its groups
    /// of buttons.
    /// </summary>
    [ToolboxItem(true)]
    [LicenseProvider(typeof(LicenseProvider))]
    public partial class MellaRa : RibbonControl, IRibbonItem, IRibbonControl, ISupportInitialize, ISupportDpi
    {
        private readonly RibbonBarElement _bar;
        private int _initializing;

        /// <summary>
        /// Initializes a new instance of the <see cref="MellaRa"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MellaRa()
        {
            // The license is validated before any state is built.
            C1.Util.Licensing.ProviderInfo.Validate(typeof(MellaRa), this);
            _bar = new RibbonBarElement(this);
            Dock = DockStyle.Top;
            AutoSizeElement = AutoSizeElement.Width;
            Element = _bar;
        }

        /// <summary>
        /// Gets the tabs of the ribbon.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonTabCollection Tabs
        {
            get { return _bar.Tabs; }
        }

        /// <summary>
        /// Gets the quick access toolbar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonQat Qat
        {
            get { return _bar.Qat; }
        }

        /// <summary>
        /// Gets or sets the tab whose groups are shown.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RibbonTab SelectedTab
        {
            get { return _bar.SelectedTab; }
            set { _bar.SelectedTab = value; }
        }

        /// <summary>
        /// Selects the first visible tab other than the given one (the one about to be removed).
        /// </summary>
        internal void SelectFirstVisibleTab(RibbonTab except)
        {
            SelectedTab = _bar.FirstVisibleTab(except);
        }

        /// <summary>
        /// The ribbon is as high as its tab row and groups.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (_bar != null && Height != _bar.Height && _bar.Height > 0)
            {
                Height = _bar.Height;
            }
        }

        void ISupportInitialize.BeginInit()
        {
            _initializing++;
        }

        void ISupportInitialize.EndInit()
        {
            if (--_initializing == 0)
            {
                _bar.OnTabsChanged();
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
