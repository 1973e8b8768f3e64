using System.ComponentModel;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A contextual tab group: tabs shown in their own coloured row beside the ribbon's tabs, under
    /// a header with the group's text.
    /// </summary>
    public class RibbonContextualTabGroup : RibbonItem
    {
        private readonly RibbonTabCollection _tabs;
        private RibbonTabColor _color = RibbonTabColor.Orange;

        public RibbonContextualTabGroup()
        {
            _tabs = new RibbonTabCollection(this);
        }

        /// <summary>Gets the tabs of the group.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonTabCollection Tabs
        {
            get { return _tabs; }
        }

        /// <summary>Gives a contextual tab group made by a designer its first text.</summary>
        internal void InitializeNew()
        {
            Text = "Tab Group";
        }

        /// <summary>Gets or sets the colour of the group's header and tabs.</summary>
        [DefaultValue(RibbonTabColor.Orange)]
        public RibbonTabColor Color
        {
            get { return _color; }
            set
            {
                _color = value;
                if (HasElement)
                    ((XRibbonContextualTabGroup)XRibbonElement).TabColor = value;
            }
        }

        /// <summary>The element that shows the group's header above its tabs.</summary>
        internal XRibbonContextualTabGroup XTabGroup
        {
            get { return (XRibbonContextualTabGroup)XRibbonElement; }
        }

        internal override Element CreateElement()
        {
            XRibbonContextualTabGroup element = new XRibbonContextualTabGroup(this);
            element.TabColor = _color;
            return element;
        }

        /// <summary>The group's row shows the elements of its tabs.</summary>
        internal override void OnTreeChanged(bool structure)
        {
            if (structure && HasElement)
            {
                ElementList row = ((XRibbonContextualTabGroup)XRibbonElement).BodyElement.Children;
                row.Clear();
                foreach (RibbonTab tab in _tabs)
                    row.Add(tab.XRibbonElement);
            }
            base.OnTreeChanged(structure);
        }
    }

    /// <summary>The contextual tab groups of a ribbon.</summary>
    public class RibbonContextualTabGroupCollection : RibbonCollection<RibbonContextualTabGroup>
    {
        private readonly MellaRa _ribbon;

        internal RibbonContextualTabGroupCollection(MellaRa ribbon)
            : base(ribbon)
        {
            _ribbon = ribbon;
        }

        /// <summary>The tab headers show the groups' rows after the ribbon's own tabs, in order.</summary>
        internal override void OnListChanged()
        {
            ElementList rows = _ribbon.TabHeaderPanel.Children;
            while (rows.Count > 1)
                rows.RemoveAt(rows.Count - 1);
            foreach (RibbonContextualTabGroup group in this)
                rows.Add(((XRibbonContextualTabGroup)group.XRibbonElement).BodyElement);
            _ribbon.UpdateState(true);
        }
    }

    public partial class MellaRa
    {
        private RibbonContextualTabGroupCollection _contextualTabGroups;

        /// <summary>Gets the contextual tab groups of the ribbon.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RibbonContextualTabGroupCollection ContextualTabGroups
        {
            get { return _contextualTabGroups ?? (_contextualTabGroups = new RibbonContextualTabGroupCollection(this)); }
        }
    }
}
