using System;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// A tab of the backstage view: a button at the view's left that, when selected, shows its control in the view.
    /// At most one tab of a list is selected.
    /// </summary>
    public class BackstageViewTab : RibbonItem
    {
        private Control _control;
        private bool _selected;

        /// <summary>Occurs when the tab is selected or deselected.</summary>
        public event EventHandler SelectedChanged;

        /// <summary>Gets or sets the control the tab shows when it is selected.</summary>
        [DefaultValue(null)]
        public Control Control
        {
            get { return _control; }
            set
            {
                _control = value;
                if (HasElement)
                    ((BackstageTabElement)XRibbonElement).HostedControl = value;
            }
        }

        /// <summary>Gets or sets whether the tab is the selected one (selecting it deselects the others of its list).</summary>
        [DefaultValue(false)]
        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected == value)
                    return;
                _selected = value;
                if (value)
                {
                    RibbonItemCollectionBase siblings = ((IRibbonItem)this).Owner != null ? ((IRibbonItem)this).Owner.GetItems(ItemListType.Items) : null;
                    if (siblings != null)
                        foreach (RibbonItem item in siblings)
                        {
                            BackstageViewTab other = item as BackstageViewTab;
                            if (other != null && other != this)
                                other.Selected = false;
                        }
                }
                if (HasElement)
                    ((BackstageTabElement)XRibbonElement).IsSelected2 = value;
                SelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override Element CreateElement()
        {
            BackstageTabElement element = new BackstageTabElement(this);
            if (_control != null)
                element.HostedControl = _control;
            element.IsSelected2 = _selected;
            return element;
        }
    }
}

/// <summary>The element that shows a backstage tab's control in the view.</summary>
internal class TabControlHost : ControlHostElement
{
}

/// <summary>The button of a backstage tab: it shows the tab checked while the tab is selected.</summary>
internal class TabButtonElement : CheckButtonElement
{
}
