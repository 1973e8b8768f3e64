using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A tab of the ribbon: a header in the tab row that shows the tab's groups when clicked.
    /// </summary>
    [Designer(typeof(Design.RibbonTabDesigner))]
    public partial class RibbonTab : RibbonItem
    {
        private readonly RibbonGroupCollection _groups;
        private RibbonBarElement _bar;
        private bool _checked;

        /// <summary>Occurs when the tab's header is double-clicked.</summary>
        public event System.EventHandler DoubleClick;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonTab"/> class.
        /// </summary>
        public RibbonTab()
        {
            _groups = new RibbonGroupCollection(this);
        }

        /// <summary>
        /// Gets the groups of the tab.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonGroupCollection Groups
        {
            get { return _groups; }
        }

        /// <summary>
        /// Whether the tab is the ribbon's selected tab.
        /// </summary>
        internal bool Selected
        {
            get { return _bar != null ? _bar.SelectedTab == this : _checked; }
        }

        /// <summary>The tab's header was checked: the tab is the selected one.</summary>
        internal void OnSelected()
        {
            _checked = true;
        }

        /// <summary>The tab's header was unchecked.</summary>
        internal void OnDeselected()
        {
            _checked = false;
        }

        /// <summary>
        /// Gives a tab made by a designer its first text.
        /// </summary>
        internal void InitializeNew()
        {
            Text = "Tab";
        }

        /// <summary>Raises <see cref="DoubleClick"/>.</summary>
        internal void OnDoubleClick()
        {
            DoubleClick?.Invoke(this, System.EventArgs.Empty);
        }

        internal RibbonBarElement Bar
        {
            get { return _bar; }
            set { _bar = value; }
        }

        /// <summary>
        /// The tab's header element in the ribbon's tab row.
        /// </summary>
        internal XRibbonTab XRibbonTab
        {
            get { return (XRibbonTab)XRibbonElement; }
        }

        /// <summary>Gets the tab's icons.</summary>
        internal override C1.Framework.IconSet IconSet
        {
            get { return XRibbonTab.Icons; }
        }

        /// <summary>
        /// A click on the tab selects it.
        /// </summary>
        protected override void OnClick(System.EventArgs e)
        {
            if (_bar != null)
            {
                _bar.SelectedTab = this;
            }
            base.OnClick(e);
        }

        internal override Element CreateElement()
        {
            XRibbonTab tab = new XRibbonTab(this);
            foreach (RibbonGroup group in _groups)
            {
                tab.Groups.Add(group.XRibbonGroup);
            }
            return tab;
        }

        /// <summary>
        /// The tab's view takes the elements of its groups again and, on a ribbon, lays its page out with them.
        /// </summary>
        internal void RefreshGroups()
        {
            XRibbonTab tab = XRibbonTab;
            tab.Groups.Clear();
            foreach (RibbonGroup group in _groups)
            {
                tab.Groups.Add(group.XRibbonGroup);
            }
            if (((IRibbonItem)this).RibbonControl is MellaRa)
            {
                tab.RefreshGroups();
            }
        }

        internal override Element CreateBarElement()
        {
            return new RibbonBarButton(this);
        }

        internal override void UpdateBarElement()
        {
            base.UpdateBarElement();
            ((RibbonBarButton)BarElement).Update(null, Text);
            BarElement.Style = Selected ? RibbonBarElement.SelectedTabStyle : RibbonBarElement.TabStyle;
        }

        internal override void OnTreeChanged(bool structure)
        {
            if (_bar != null)
            {
                _bar.OnTabChanged(this, structure);
            }
            else if (structure && HasElement)
            {
                RefreshGroups();
            }
        }
    }
}
