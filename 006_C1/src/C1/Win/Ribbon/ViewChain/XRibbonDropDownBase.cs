using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>Where a drop-down's popup lines up with its owner.</summary>
    public enum DropDownAlignment
    {
        Default,
        Left,
        Center,
        Right,
    }

    /// <summary>
    /// Element of an item that drops down a pane (menu, split button, gallery, combo box, date picker,
    /// application button): it makes the pane and the popup that shows it on first drop-down
    /// (<see cref="CreateDropDownPane"/>, <see cref="CreateDropDownHost"/>) and opens or closes it
    /// through <see cref="IsDroppedDown"/>.
    /// </summary>
    public abstract class XRibbonDropDownBase : XRibbonElement
    {
        private XRibbonDropDownPane _pane;
        private ContainerStateData _host;
        private bool _droppedDown;

        /// <summary>The element showing the drop-down arrow, and the button part beside it.</summary>
        internal Element _dropPart, _innerButton;
        /// <summary>The pane opens beside the owner (a cascading submenu) instead of below it.</summary>
        internal bool _translucent;
        /// <summary>The row holding the button's icon, label and arrow.</summary>
        protected readonly RowPanel _butLabelPanel = new RowPanel();

        /// <summary>When the pane last dropped down (UTC ticks).</summary>
        internal long DropDownTick { get; private set; }

        internal XRibbonDropDownBase(IRibbonItem item)
            : base(item)
        {
        }

        /// <summary>The pane shown in the popup, made on first use.</summary>
        internal XRibbonDropDownPane DropDownPane
        {
            get
            {
                if (_pane == null)
                    _pane = CreateDropDownPane();
                return _pane;
            }
            set { _pane = value; }
        }

        /// <summary>The popup showing the pane while dropped down, or null.</summary>
        internal ContainerStateData DropDownHost
        {
            get { return _host; }
        }

        internal DropDownAlignment Alignment { get; set; }

        /// <summary>The user can resize the popup with its grip.</summary>
        internal bool IsResizable { get; set; }

        internal bool IsClosingDropDown { get; private set; }

        internal virtual XRibbonDropDownPane CreateDropDownPane()
        {
            return new StackDropDownPane(this);
        }

        internal virtual ContainerStateData CreateDropDownHost()
        {
            return new RibbonDropDownNavigator(this);
        }

        public virtual bool DropDownIsEmpty
        {
            get { return DropDownPane.GetItemList(ItemListType.Items).Count == 0; }
        }

        /// <summary>The part of the element the drop-down arrow sits in.</summary>
        public virtual Element GetDropDownSpot()
        {
            return _dropPart ?? this;
        }

        /// <summary>The element is shown inside a pane (a gallery layout) rather than on its own.</summary>
        internal virtual bool IsPaneHosted
        {
            get { return false; }
        }

        /// <summary>Scales a length in logical pixels to the item's screen.</summary>
        internal int LogicalToDeviceUnits(int value)
        {
            return RibbonItem.LogicalToDeviceUnits(value);
        }

        internal virtual void CollectExtraItems(List<IKeyTipItem> items) { }
        internal virtual void OnChildClicked(Element e) { }
        internal virtual void CancelEdit() { }
        internal virtual void OnDeactivate() { }
        internal virtual void OnEnterElement() { }
        internal virtual void OnLeaveElement() { }
        internal virtual Control GetInputControl() { return null; }
        protected virtual void RescaleConstantsForDpi(int oldDpi, int newDpi) { }

        /// <summary>Opens the popup under the element, or closes it.</summary>
        internal bool IsDroppedDown
        {
            get { return _droppedDown; }
            set
            {
                if (_droppedDown == value)
                    return;
                if (value)
                {
                    Control view = HostControl;
                    if (view == null || DropDownIsEmpty)
                        return;
                    if (_host == null || _host.IsDisposed)
                    {
                        _host = CreateDropDownHost();
                        _host.FormClosed += OnHostClosed;
                    }
                    _droppedDown = true;
                    DropDownTick = DateTime.UtcNow.Ticks;
                    _host.ShowPopup(view.RectangleToScreen(GetBounds(null)));
                }
                else if (_host != null)
                {
                    IsClosingDropDown = true;
                    try { _host.Close(); }
                    finally { IsClosingDropDown = false; }
                }
            }
        }

        /// <summary>The drop-down arrow part (the element itself when it has none).</summary>
        internal Element DropDown
        {
            get { return _dropPart ?? this; }
        }

        internal void ShowDropDown()
        {
            IsDroppedDown = true;
        }

        private void OnHostClosed(object sender, FormClosedEventArgs e)
        {
            _droppedDown = false;
            _host = null;
            Invalidate();
        }
    }

    /// <summary>The pane a drop-down shows in its popup.</summary>
    internal class XRibbonDropDownPane : StackPanel
    {
        internal XRibbonDropDownPane(XRibbonDropDownBase ownerDropDown)
        {
            OwnerDropDown = ownerDropDown;
        }

        internal XRibbonDropDownBase OwnerDropDown { get; private set; }

        internal IRibbonItem OwnerItem
        {
            get { return OwnerDropDown.RibbonItem; }
        }

        /// <summary>The view showing the pane (the popup's), or null while it is not shown.</summary>
        internal XView View
        {
            get { return HostControl as XView; }
        }

        /// <summary>The pane's content changed: the popup's outline is worked out again.</summary>
        internal void CheckRegionReset()
        {
            ContainerStateData host = OwnerDropDown.DropDownHost;
            if (host != null)
                host.Region = null;
        }

        /// <summary>The pane's elements of one list of the owner item.</summary>
        internal virtual ElementList GetItemList(ItemListType listType)
        {
            return Children;
        }

        /// <summary>The navigable elements of the pane.</summary>
        internal virtual ArrayList CollectItems()
        {
            return new ArrayList(Children);
        }

        internal virtual void ApplyStyleSet(XStyleSet styleSet)
        {
            foreach (Element e in Children)
            {
                XRibbonElement x = e as XRibbonElement;
                if (x != null)
                    x.ApplyStyle2(styleSet);
            }
        }
    }
}
