using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using C1.Framework;
using C1.Util.Win;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Provides the BaseClass for all child elements of XRibbon.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class XRibbonElement : StackPanel, IRibbonElement, IToolTipElement, IAccessibleItem
    {
        #region Constructor

        internal XRibbonElement(IRibbonItem item)
        {
            RibbonItem = item;
            Initialize();
        }

        #endregion

        #region Initialize

        protected virtual void Initialize()
        {
            Orientation = System.Windows.Forms.Orientation.Horizontal;
            Focusable = false;
            ShowFocusRectangle = false;
            HitTestable = true;
            IsNotFocusable = true;
        }

        #endregion

        #region Dispose

        internal virtual void Dispose()
        {
        }

        #endregion

        #region State flags

        internal bool IsTemporarilyHidden { get; set; }

        internal bool IsSizeRefreshing { get; set; }

        internal bool IsDrawingSuppressed { get; set; }

        internal bool IsStyleRefreshing { get; set; }

        internal bool IsAlignedToGroup { get; set; }

        internal bool IsCompactLayout { get; set; }

        internal bool IsInGalleryLayout { get; set; }

        internal bool IsScaled { get; set; }

        internal bool IsHorizontalOverflow { get; set; }

        internal bool IsVerticalOverflow { get; set; }

        internal bool IsSizeChanging { get; set; }

        internal bool IsFlowBreak { get; set; }

        internal bool IsImageScaled { get; set; }

        internal bool IsFocusingProgrammatically { get; set; }

        internal bool IsHotGroup { get; set; }

        internal bool IsNotFocusable { get; set; }

        internal bool IsCompactHost { get; set; }

        #endregion

        #region IAccessibleItem Members

        string IToolTipElement.ToolTipText
        {
            get
            {
                return ToolTip;
            }
        }

        Element IAccessibleItem.Element
        {
            get
            {
                return this;
            }
        }

        AccessibleObject IAccessibleItem.AccessibilityObject
        {
            get
            {
                return AccObject;
            }
        }

        AccessibleRole IAccessibleItem.AccessibilityRole
        {
            get
            {
                return AccRole;
            }
        }

        string IAccessibleItem.Name
        {
            get
            {
                // The ribbon control itself never reports its own item name; it always falls back
                // to AccName.
                string name = this.RibbonItem is MellaRa ? null : RibbonItem.Name;
                if (string.IsNullOrEmpty(name))
                {
                    name = AccName;
                }
                return name;
            }
        }

        string IAccessibleItem.Value
        {
            get
            {
                return AccValue;
            }
            set
            {
                AccValue = value;
            }
        }

        AccessibleStates IAccessibleItem.AccessibilityStates
        {
            get
            {
                return AccState;
            }
        }

        ArrayList IAccessibleItem.ChildAccessibles
        {
            get
            {
                return AccChildren;
            }
        }

        string IAccessibleItem.HelpText
        {
            get
            {
                return AccDefaultAction;
            }
        }

        void IAccessibleItem.Invoke2()
        {
            DoAccDefaultAction();
        }

        void IAccessibleItem.Select()
        {
        }

        #endregion

        #region Accessibility props

        protected virtual AccessibleObject AccObject
        {
            get
            {
                accObject ??= new FloatieAccessibleObject(this);
                return accObject;
            }
        }

        protected virtual AccessibleRole AccRole
        {
            get
            {
                return AccessibleRole.Default;
            }
        }

        /// <summary>
        /// Falls back to the tooltip as the accessible name, but only when it holds letters or
        /// digits and no symbol, control or punctuation character. For example, "Bold" is kept
        /// while "Ctrl+B" becomes empty. An empty tooltip also gives an empty name.
        /// </summary>
        protected virtual string AccName
        {
            get
            {
                string name = _toolTip;
                bool hasLetterOrDigit = false;
                foreach (char c in name)
                {
                    if (char.IsLetterOrDigit(c))
                    {
                        hasLetterOrDigit = true;
                    }
                    else if (char.IsSymbol(c) || char.IsControl(c) || char.IsPunctuation(c))
                    {
                        hasLetterOrDigit = false;
                        break;
                    }
                }

                if (!hasLetterOrDigit)
                {
                    name = string.Empty;
                }
                return name;
            }
        }

        protected virtual string AccValue
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        protected virtual AccessibleStates AccState
        {
            get
            {
                AccessibleStates state = AccessibleStates.None;
                if (!IsEnabled)
                {
                    state |= AccessibleStates.Unavailable;
                }
                return state;
            }
        }

        protected virtual ArrayList AccChildren
        {
            get
            {
                return null;
            }
        }

        protected virtual string AccDefaultAction
        {
            get
            {
                return string.Empty;
            }
        }

        protected virtual void DoAccDefaultAction()
        {
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Gets the ribbon item that this UI element represents.
        /// </summary>
        public IRibbonItem RibbonItem { get; }
        #endregion

        #region Properties

        internal RibbonStyle ActiveRibbonStyle
        {
            get
            {
                IRibbonControl control = RibbonItem.RibbonControl;
                return control != null ? control.RibbonStyle : null;
            }
        }

        internal ContainerStateData PopupHost
        {
            get
            {
                return _popupHost;
            }
            set
            {
                _popupHost = value;
            }
        }

        internal bool IsRightToLeft
        {
            get
            {
                IRibbonControl control = RibbonItem.RibbonControl;
                return control != null && control.Rtl;
            }
        }

        internal bool IsInDesignMode()
        {
            IRibbonControl control = RibbonItem.RibbonControl;
            if (control != null)
            {
                return control.DesignMode;
            }
            else
            {
                if (RibbonItem is Component c)
                {
                    return c.Site != null && c.Site.DesignMode;
                }
                else
                {
                    return false;
                }
            }
        }

        internal RibbonLayout ActiveContextMenuHost
        {
            get
            {
                MellaRa ribbon = RibbonItem.RibbonControl as MellaRa;
                return ribbon != null ? ribbon.LayoutRoot : null;
            }
        }

        internal XRibbonTab OwnerTab
        {
            get
            {
                XRibbonGroup group = OwnerGroup;
                return group != null ? group.OwnerTab : null;
            }
        }

        /// <summary>
        /// Falls back to the element that owns the popup host, so items shown in a drop-down still
        /// resolve to the group that opened it.
        /// </summary>
        internal XRibbonGroup OwnerGroup
        {
            get
            {
                XRibbonGroup xRibbonGroup = (XRibbonGroup)GetParentOfType(typeof(XRibbonGroup));
                if (xRibbonGroup != null)
                {
                    return xRibbonGroup;
                }
                if (PopupHost != null)
                {
                    return PopupHost.OwnerElement.OwnerGroup;
                }
                return null;
            }
        }

        internal string KeyTip
        {
            get
            {
                return _keyTip;
            }
            set
            {
                _keyTip = value;
            }
        }

        internal virtual Element SelfElement
        {
            get
            {
                return this;
            }
        }

        internal virtual Element DisplayElement
        {
            get
            {
                return SelfElement;
            }
        }

        internal virtual string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
            }
        }

        internal object UserData
        {
            get
            {
                return _userData;
            }
            set
            {
                _userData = value;
            }
        }


        /// <summary>
        /// Counts a temporarily hidden element as shown, so hiding it for real only clears the
        /// temporary flag and does not refresh the layout.
        /// </summary>
        internal bool IsShown
        {
            get
            {
                return Visible || IsTemporarilyHidden;
            }
            set
            {
                bool changed = false;
                if (value)
                {
                    if (!Visible && !IsTemporarilyHidden)
                    {
                        Visible = true;
                        changed = true;
                    }
                }
                else
                {
                    if (IsTemporarilyHidden)
                    {
                        IsTemporarilyHidden = false;
                    }
                    else
                    {
                        if (Visible)
                        {
                            Visible = false;
                            changed = true;
                        }
                    }
                }

                // The ribbon is refreshed only when Visible actually changed.
                if (changed)
                {
                    RefreshRibbon();
                }
            }
        }

        internal bool IsRefreshSuppressed
        {
            get
            {
                return _refreshSuppressed;
            }
        }

        /// <summary>
        /// Changing the flag refreshes the ribbon only when update is true and the element is
        /// really visible, not just temporarily hidden.
        /// </summary>
        internal void SetRefreshSuppressed(bool value, bool update = false)
        {
            if (_refreshSuppressed != value)
            {
                _refreshSuppressed = value;
                if ((IsShown && Visible) & update)
                {
                    RefreshRibbon();
                }
            }
        }

        /// <summary>
        /// Returns true only when the element was visible. RestoreTemporarilyHidden undoes exactly
        /// those hides.
        /// </summary>
        internal bool HideTemporarily()
        {
            bool suppressed = false;
            if (Visible)
            {
                IsTemporarilyHidden = true;
                Visible = false;
                suppressed = true;
            }
            return suppressed;
        }

        internal virtual bool RestoreTemporarilyHidden()
        {
            bool unsupressed = false;
            if (IsTemporarilyHidden)
            {
                IsTemporarilyHidden = false;
                Visible = true;
                unsupressed = true;
            }
            return unsupressed;
        }

        internal IconSet GetIconSet()
        {
            SharedItem sharedItem = null;
            if (RibbonItem is RibbonItem)
            {
                sharedItem = ((RibbonItem)RibbonItem).SharedItem;
            }
            return sharedItem != null ? sharedItem.Icons : null;
        }

        internal virtual TextImageRelation TextImageRelation
        {
            get
            {
                return TextImageRelation.Automatic;
            }
            set
            {
            }
        }

        internal virtual bool IsCentered
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        internal GroupSizing GroupSizingMode
        {
            get
            {
                XRibbonGroup group = (XRibbonGroup)GetParentOfType(typeof(XRibbonGroup));
                // An element outside any group is treated as full-size.
                return group != null ? group.Sizing : GroupSizing.Full;
            }
        }

        internal SupportedGroupSizing SupportedSizing
        {
            get
            {
                return _supportedSizing;
            }
            // Sizes are recalculated only for elements in a group, and the ribbon is refreshed
            // only when the element can fit the group's current sizing.
            set
            {
                if (_supportedSizing != value)
                {
                    _supportedSizing = value;
                    if (IsInGroup && TryRecalculateSize(GroupSizingMode))
                    {
                        RefreshIfVisible();
                    }
                }
            }
        }

        internal virtual void OnLayoutInvalidated()
        {
        }

        internal virtual bool CanFitInSize(GroupSizing sizing, XStyleSet styleSet)
        {
            return false;
        }

        #region Check element state/location

        internal virtual bool AllowsCollapse()
        {
            return true;
        }

        internal virtual bool AllowsGroupResizing()
        {
            return true;
        }

        internal virtual bool AllowsOverflow()
        {
            return true;
        }

        public virtual bool SupportsImageProperty()
        {
            return false;
        }

        internal virtual bool IsGalleryElement()
        {
            return false;
        }

        internal virtual bool IsSkippedInQat()
        {
            return false;
        }

        internal virtual bool AllowsChildHitTest()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool CanBeAddedToQat
        {
            get
            {
                return false;
            }
        }

        internal virtual bool IsTrackBar
        {
            get
            {
                return false;
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool IsDraggable
        {
            get
            {
                return true;
            }
        }

        internal virtual Image GetDefaultImage()
        {
            return null;
        }

        internal bool IsTabSelected
        {
            get
            {
                MellaRa ribbon = RibbonItem.RibbonControl as MellaRa;
                if (ribbon != null)
                {
                    return ribbon.SelectedTab == OwnerTab?.TabItem;
                }
                return false;
            }
        }

        internal bool IsOwnedByRibbon
        {
            get
            {
                return RibbonItem.Owner is MellaRa && !(RibbonItem is RibbonApplicationMenu);
            }
        }

        internal bool IsCollapsedToPopup
        {
            get
            {
                // Simplified view moves items to popups, except in the application panel and in
                // groups already shown in the QAT drop-down.
                return ActiveContextMenuHost != null && ActiveContextMenuHost.IsSimplifiedView && !IsInsideApplicationPanel && (!IsInGroup || !OwnerGroup.IsInQatDropDown);
            }
        }

        internal bool IsInsideApplicationPanel
        {
            get
            {
                return GetParentOfType(typeof(PlainStackDropDownPane)) != null;
            }
        }

        internal bool IsInApplicationMenu
        {
            get
            {
                return RibbonItem.Owner is RibbonApplicationMenu && RibbonItem.Owner.GetItems(ItemListType.Items).GetInnerList().Contains(RibbonItem);
            }
        }

        internal bool IsInBackstageView
        {
            get
            {
                IRibbonItem owner = RibbonItem.Owner;
                return owner is C1BackstageView && (((C1BackstageView)owner).GetItems(ItemListType.Items).GetInnerList().Contains(RibbonItem)
                    || ((C1BackstageView)owner).GetItems(ItemListType.ExtraItems).GetInnerList().Contains(RibbonItem));
            }
        }

        internal bool IsInApplicationMenuExtra
        {
            get
            {
                return RibbonItem.Owner is RibbonApplicationMenu && RibbonItem.Owner.GetItems(ItemListType.ExtraItems).GetInnerList().Contains(RibbonItem);
            }
        }

        internal bool IsInListItem
        {
            get
            {
                return RibbonItem.Owner is RibbonListItem;
            }
        }

        internal bool IsLargeInMenu
        {
            get
            {
                IRibbonItem owner = RibbonItem.Owner;
                if (owner is RibbonToggleGroup)
                {
                    owner = owner.Owner;
                }
                IRibbonSizing sizing = owner as IRibbonSizing;
                if (sizing != null)
                {
                    // A drop-down width of 100 or more, or a Large preferred size, marks the items
                    // as large. Items directly in the application menu's main list count as large
                    // too.
                    if (sizing.LargeItemDropDownWidth >= 100 || sizing.PreferredItemSize == ItemSize.Large)
                    {
                        return true;
                    }
                    if (owner.Owner is RibbonApplicationMenu)
                    {
                        return owner.Owner.GetItems(ItemListType.Items).GetInnerList().Contains(owner);
                    }
                }
                return false;
            }
        }

        internal bool IsFollowedByStatusBar
        {
            get
            {
                ElementList childList = Root.Children;
                return childList != null && childList.Count > 0 && childList[0] is XStatusBar;
            }
        }

        internal bool IsInGroup
        {
            get
            {
                bool result = false;
                IRibbonItem owner = RibbonItem.Owner;
                if (owner is RibbonGroup)
                {
                    result = true;
                }
                if (owner is RibbonToggleGroup)
                {
                    result = owner.Owner is RibbonGroup;
                }
                // Elements hosted in the application panel are never treated as group items, even
                // when their owner is a group.
                if (IsInsideApplicationPanel)
                {
                    result = false;
                }
                return result;
            }
        }

        internal bool IsInQatPopup
        {
            get
            {
                return PopupHost is QatPopup;
            }
        }

        internal bool IsInQatOrToolBar
        {
            get
            {
                IRibbonItem owner = RibbonItem.Owner;
                return owner is RibbonQat || owner is RibbonConfigToolBar || owner is RibbonTopToolBar || owner is RibbonBottomToolBar;
            }
        }

        internal bool IsInMenuContext
        {
            get
            {
                if (PopupHost is RibbonDropDownNavigator)
                {
                    return true;
                }
                IRibbonItem item = RibbonItem;
                IRibbonItem owner = item.Owner;
                if (owner is RibbonToggleGroup)
                {
                    item = owner;
                    owner = owner.Owner;
                }
                if (owner is RibbonMenu || owner is RibbonSplitButton)
                {
                    return true;
                }
                // Combo boxes and galleries count as menus only for their extra items, not their
                // main item lists.
                return (owner is RibbonComboBox || owner is RibbonGallery) && owner.GetItems(ItemListType.ExtraItems).GetInnerList().Contains(item);
            }
        }

        internal bool IsInComboBox
        {
            get
            {
                RibbonComboBox ribbonComboBox = RibbonItem.Owner as RibbonComboBox;
                return ribbonComboBox != null && ribbonComboBox.GetItems(ItemListType.Items).GetInnerList().Contains(RibbonItem);
            }
        }

        internal bool IsQatCustomMenuButton
        {
            get
            {
                RibbonQat ribbonQat = RibbonItem.Owner as RibbonQat;
                return ribbonQat != null && ribbonQat.CustomMenuButtons.Contains(RibbonItem);
            }
        }

        internal bool IsInConfigToolBar
        {
            get
            {
                IRibbonItem owner = RibbonItem.Owner;
                if (owner is RibbonToggleGroup)
                {
                    owner = owner.Owner;
                }
                return owner is RibbonConfigToolBar;
            }
        }

        internal bool IsInTopOrBottomToolBar
        {
            get
            {
                return RibbonItem.Owner is RibbonTopToolBar || RibbonItem.Owner is RibbonBottomToolBar;
            }
        }

        internal bool IsInTopOrBelowQat
        {
            get
            {
                // A null-conditional compared with false, so a RibbonQat owner counts only when it
                // is explicitly above the ribbon.
                return RibbonItem.Owner is RibbonTopToolBar || (RibbonItem.Owner as RibbonQat)?.BelowRibbon == false;
            }
        }
        internal bool IsInToolBarOrConfig
        {
            get
            {
                IRibbonItem owner = RibbonItem.Owner;
                if (owner is RibbonToggleGroup)
                {
                    owner = owner.Owner;
                }
                return owner is RibbonToolBar || owner is RibbonConfigToolBar;
            }
        }

        internal bool IsInToolBar
        {
            get
            {
                if (RibbonItem.Owner is RibbonToolBar)
                {
                    return true;
                }
                return (RibbonItem.Owner is RibbonToggleGroup && RibbonItem.Owner.Owner is RibbonToolBar);
            }
        }

        internal bool IsInBarHost
        {
            get
            {
                IRibbonItem owner = RibbonItem.Owner;
                if (owner is RibbonQat || PopupHost is QatPopup)
                {
                    return true;
                }
                if (owner is RibbonToggleGroup)
                {
                    owner = owner.Owner;
                }
                return owner is RibbonConfigToolBar || owner is RibbonTopToolBar || owner is RibbonBottomToolBar;
            }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsHostedInQAT
        {
            get
            {
                return RibbonItem?.Owner is RibbonQat;
            }
        }

        internal bool IsInDropDownPopup
        {
            get
            {
                if (PopupHost is RibbonDropDownNavigator)
                {
                    XRibbonDropDownBase dropDown = PopupHost.OwnerElement;
                    return dropDown is MenuDropDown || dropDown is GalleryDropDown;
                }
                return false;
            }
        }


        private bool IsInCaptionArea
        {
            get
            {
                return Parent is WindowButtonsElement || Parent is LeftQatSpacer;
            }
        }

        internal bool IsCompactQatItem
        {
            get
            {
                // A track bar in a compact host with refreshing suppressed.
                return IsTrackBar && IsCompactHost && IsRefreshSuppressed;
            }
        }

        internal bool IsFormInteractive
        {
            get
            {
                MellaRa ribbon = RibbonItem.RibbonControl as MellaRa;
                if (ribbon != null)
                {
                    MellaRaForm form = ribbon.HostForm as MellaRaForm;
                    if (form != null)
                    {
                        return form.CanInteract;
                    }
                }
                // Elements not hosted on a MellaRaForm always count as interactive.
                return true;
            }
        }

        #endregion

        #endregion

        #region XRibbonElement Members

        bool _mouseDown;

        /// <summary>
        /// Cancels a pending press when the element has lost hot state or the mouse is outside its
        /// bounds. A disabled element whose parent is hot-enabled keeps the press anyway.
        /// </summary>
        private void FixMouseUp(MouseEventArgs e)
        {
            if (_mouseDown)
            {
                if ((!IsHot && (IsEnabled || !RibbonUtil.HasHotEnabledParent(this)))
                    || !((XView)HostControl).GetBounds(this).Contains(e.Location))
                {
                    _mouseDown = false;
                }
            }
        }

        internal void BeginPress(MouseEventArgs e)
        {
            _mouseDown = true;
            FixMouseUp(e);
        }

        /// <summary>
        /// Finishes a press started by BeginPress. Only a press that survives FixMouseUp opens a
        /// context menu, and never in list items, drop-down popups, the caption area or the
        /// top/bottom toolbars.
        /// </summary>
        internal void CompleteClick(MouseEventArgs e)
        {
            FixMouseUp(e);
            if (_mouseDown)
            {
                _mouseDown = false;
                MellaRa ribbon = RibbonItem.RibbonControl as MellaRa;
                if (ribbon != null && !IsInListItem && !IsInDropDownPopup && !IsInCaptionArea && !IsInTopOrBottomToolBar)
                {
                    if (ribbon.AllowContextMenu)
                    {
                        if (this is AppButtonDropDown)
                        {
                            // The application-menu button and group buttons get the ribbon's own
                            // item context menu and skip OnShowContextMenu.
                            ribbon.LayoutRoot.MinimizedDropDown.ShowItemContextMenu(RibbonItem, false, true, HostControl.PointToScreen(e.Location), HostControl);
                            return;
                        }
                        if (this is XRibbonGroupButton)
                        {
                            XRibbonGroup ribbonGroup = ((XRibbonGroupButton)this).Group;
                            ribbon.LayoutRoot.MinimizedDropDown.ShowItemContextMenu(ribbonGroup.RibbonItem, false, false, HostControl.PointToScreen(e.Location), HostControl);
                            return;
                        }
                        if (CanBeAddedToQat || RibbonItem is RibbonQatGroupButton)
                        {
                            // No owner control is passed here, unlike the two calls above.
                            ribbon.LayoutRoot.MinimizedDropDown.ShowItemContextMenu(RibbonItem, IsHostedInQAT, false, HostControl.PointToScreen(e.Location), null);
                            return;
                        }
                    }
                    // OnShowContextMenu receives screen coordinates, not client ones.
                    System.Drawing.Point pointOnScreen = HostControl.PointToScreen(e.Location);
                    OnShowContextMenu(new MouseEventArgs(e.Button, e.Clicks, pointOnScreen.X, pointOnScreen.Y, e.Delta));
                }
            }
        }

        internal virtual void OnShowContextMenu(MouseEventArgs e)
        {
        }

        internal virtual void OnRibbonLoaded()
        {
        }

        internal virtual string GetTooltipCaption()
        {
            return string.Empty;
        }

        internal virtual string GetFallbackText()
        {
            return string.Empty;
        }

        internal virtual void ApplyStyle2(XStyleSet styleSet)
        {
            foreach (Element child in Children)
            {
                XRibbonElement descendant = child as XRibbonElement;
                if (descendant != null)
                {
                    descendant.ApplyStyle2(styleSet);
                }
            }
        }

        internal virtual void OnEnabledChanged(bool hasDropDown)
        {
        }

        internal virtual void OnBeforeLayout()
        {
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool CanAcceptDrop(XRibbonElement xElement)
        {
            return false;
        }

        internal virtual void OnDragDropEnded()
        {
        }

        internal virtual void RaiseClick()
        {
            RaiseClicked();
        }

        internal event EventHandler Clicked;

        internal virtual void RaiseClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void OnPostLayout()
        {
        }

        internal event EventHandler HotStateChanged;

        internal virtual void RaiseHotChanged()
        {
            HotStateChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps _hotState in step with IsHot and raises HotStateChanged only on a real transition.
        /// When _enterLeave is set, the cursor position decides; otherwise IsHot alone does.
        /// </summary>
        internal virtual void UpdateHotState()
        {
            bool isOver = _enterLeave ? RibbonUtil.IsCursorOverElement(this) : IsHot;
            if (IsHot)
            {
                if (isOver)
                {
                    if (!_hotState)
                    {
                        _hotState = true;
                        // Only elements in menus, combo boxes or the application menu are tracked,
                        // because only those take part in delayed sub-menu opening.
                        if (_enterLeave && (IsInMenuContext || IsInComboBox || IsInApplicationMenu || IsInApplicationMenuExtra))
                        {
                            ThreadItemsAdd(this);
                        }
                        RaiseHotChanged();
                        if (_enterLeave)
                        {
                            BeginHotFeedback();
                        }
                    }
                }
                else
                {
                    // Hot but with the cursor gone: the flag is cleared without any event, so the
                    // next real entry raises the change again.
                    _hotState = false;
                }
            }
            else if (!isOver)
            {
                if (_hotState)
                {
                    _hotState = false;
                    if (_enterLeave)
                    {
                        ThreadItemsRemove(this);
                    }
                    RaiseHotChanged();
                    if (_enterLeave)
                    {
                        EndHotFeedback();
                    }
                }
            }
            else
            {
                // Not hot but the cursor is still over the element: the flag stays set, so the
                // leave event is postponed until the cursor really leaves.
                _hotState = true;
            }
        }

        public virtual Rectangle GetLabelRect(XView xView)
        {
            return Rectangle.Empty;
        }

        public virtual Rectangle GetTextRect(XView xView)
        {
            return Rectangle.Empty;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Font GetLabelFont()
        {
            return RibbonUtil.GetFont(RibbonItem);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual Font GetTextFont()
        {
            return RibbonUtil.GetFont(RibbonItem);
        }

        #endregion

        #region StackPanel and Element Members

        /// <exclude/>
        public override bool IsEnabled
        {
            // An element in the Quick Access Toolbar mirrors the state of its shared copies
            // elsewhere in the ribbon. It is enabled if any non-QAT copy that has an owner is
            // enabled and lies in an enabled tab, or in no tab at all.
            get
            {
                bool isEnabled = base.IsEnabled;
                if (isEnabled && IsHostedInQAT)
                {
                    SharedItem sharedItem = null;
                    RibbonItem item = RibbonItem as RibbonItem;
                    if (item != null)
                    {
                        sharedItem = item.SharedItem;
                    }
                    if (sharedItem != null)
                    {
                        foreach (XRibbonElement uiElement in sharedItem.SyncElements)
                        {
                            if (uiElement.RibbonItem.Owner != null && !uiElement.IsHostedInQAT)
                            {
                                isEnabled = uiElement.IsEnabled;
                                if (isEnabled)
                                {
                                    XRibbonTab xRibbonTab = uiElement.OwnerTab;
                                    if (xRibbonTab != null)
                                    {
                                        isEnabled = ((RibbonTab)xRibbonTab.RibbonItem).Enabled;
                                    }
                                }
                                // The loop stops at the first enabled copy. If every copy is
                                // disabled, the last one checked decides.
                                if (isEnabled)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                return isEnabled;
            }
        }

        /// <exclude/>
        public override Element HitTest(Point pt)
        {
            // At design time only XRibbonElement children are hit-tested, and only when
            // AllowsChildHitTest allows it. Otherwise the element itself is hit unless its margins
            // exclude the point.
            if (!IsInDesignMode())
            {
                return base.HitTest(pt);
            }

            if (!((Element)this).Visible || !this.Bounds.Contains(pt))
            {
                return null;
            }

            if (((Element)this).HasChildren && this.AllowsChildHitTest())
            {
                // Children use coordinates relative to this element, so the point is shifted in,
                // then restored before this element's own bounds are tested.
                pt.Offset(-this.Bounds.X, -this.Bounds.Y);
                // Children are tested last-to-first, so the one drawn on top wins.
                for (int i = this.Children.Count - 1; i >= 0; i--)
                {
                    Element child = this.Children[i];
                    if (child is XRibbonElement)
                    {
                        Element res = child.HitTest(pt);
                        if (res != null)
                        {
                            return res;
                        }
                    }
                }
                pt.Offset(this.Bounds.X, this.Bounds.Y);
            }

            if (!this.HitTestable)
            {
                return null;
            }

            Rectangle rect = this.RenderStyle.MarginsRtl.Deflate(this.Bounds);
            if (!rect.Contains(pt))
            {
                return null;
            }
            return this;
        }

        /// <exclude/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string UiaName
        {
            get
            {
                return this.RibbonItem.Name;
            }
        }

        /// <exclude/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool IsOffscreen
        {
            get
            {
                XRibbonTab tab = GetParent<XRibbonTab>();
                if (tab != null)
                {
                    // Assumes that an element inside a tab always belongs to a MellaRa with a
                    // selected tab.
                    return ((MellaRa)this.RibbonItem.RibbonControl).SelectedTab.XRibbonTab != tab;
                }

                return false;
            }
        }
        #endregion

        #region Hot feedback

        internal void BeginHotFeedback()
        {
            RibbonItem ribbonItem = RibbonItem as RibbonItem;
            if (ribbonItem != null)
            {
                ribbonItem.OnMouseEnter();
            }
        }

        internal void EndHotFeedback()
        {
            RibbonItem ribbonItem = RibbonItem as RibbonItem;
            if (ribbonItem != null)
            {
                ribbonItem.OnMouseLeave();
            }
        }

        #endregion

        #region ToolTipText

        internal virtual string GetAccessibleHelp()
        {
            string text = string.Empty;
            if (IsVisible)
            {
                if (this.RibbonItem.Owner is RibbonQat)
                {
                    text = RibbonUtil.GetQatShortcutLabel(this.RibbonItem);
                }
                else
                {
                    text = GetTooltipCaption();
                    if (text.Length == 0)
                    {
                        text = RibbonUtil.GetMnemonicKey(GetFallbackText());
                    }
                }
            }
            return text;
        }

        #endregion

        #region Drop-down location

        /// <summary>
        /// Returns the top-left corner for a popup of toolTipSize next to elementRectangle.
        /// Right-to-left mirrors the horizontal inset against the right edge.
        /// </summary>
        internal virtual System.Drawing.Point ComputeDropDownLocation(Size toolTipSize, Rectangle elementRectangle)
        {
            int x, y;
            bool rtl = IsRightToLeft;
            if (IsInGroup || IsInToolBar)
            {
                if (IsCentered)
                {
                    x = (elementRectangle.Width - toolTipSize.Width) / 2 + elementRectangle.X;
                    y = elementRectangle.Bottom - toolTipSize.Height / 2 - 1;
                }
                else
                {
                    x = (!rtl) ? (elementRectangle.X + 10) : (elementRectangle.Right - toolTipSize.Width - 10);
                    // Example: a 66 px tall element at Y=10 places the popup at 10 + 44 = 54, two
                    // thirds of the way down.
                    y = elementRectangle.Height * 2 / 3 + elementRectangle.Y;
                }
            }
            else if (IsInApplicationMenu || IsLargeInMenu)
            {
                x = (!rtl) ? (elementRectangle.X + 12) : (elementRectangle.Right - toolTipSize.Width - 12);
                y = elementRectangle.Y + elementRectangle.Height / 3;
            }
            else if (IsInMenuContext)
            {
                x = (!rtl) ? (elementRectangle.X + 9) : (elementRectangle.Right - toolTipSize.Width - 9);
                y = elementRectangle.Y + elementRectangle.Height / 3;
            }
            else if (IsInListItem)
            {
                // List items put the popup up and to the outside of the element, so the offsets
                // are negated.
                x = (!rtl) ? (elementRectangle.X - 9) : (elementRectangle.Right - toolTipSize.Width + 9);
                y = elementRectangle.Y - elementRectangle.Height / 3;
            }
            else
            {
                x = (elementRectangle.Width - toolTipSize.Width) / 2 + elementRectangle.X;
                y = elementRectangle.Height * 2 / 3 + elementRectangle.Y;
            }
            return new System.Drawing.Point(x, y);
        }
        #endregion

        #region helpers for xRibbonTextBox and xRibbonComboBox
        /// <summary>
        /// Moves keyboard focus out of the embedded text box when no popup of its own is open. It
        /// tries the previously focused control first, then the ribbon if it can be selected, then
        /// the next non-ribbon control in tab order, searching forward and then backward.
        /// </summary>
        internal void MoveFocusFromTextBox(TextBox element)
        {
            IRibbonControl ribbonControl = RibbonItem.RibbonControl;
            if (element.Focused && ribbonControl != null)
            {
                if ((PopupHost == null) || (!PopupHost.Visible))
                {
                    if (UiHelpers.RestorePreviousFocus(ribbonControl))
                    {
                        return;
                    }
                    Control ctl = (Control)ribbonControl;
                    if (ribbonControl.Selectable)
                    {
                        ctl.Focus();
                    }
                    else
                    {
                        Control topLevelControl = ctl.FindForm();
                        if (topLevelControl == null)
                        {
                            topLevelControl = ctl.Parent;
                        }
                        if (topLevelControl != null)
                        {
                            // get the next control
                            ctl = topLevelControl.GetNextControl(ctl, true);
                            while (ctl != null && ((ctl is IRibbonControl) || ctl.Parent is IRibbonControl)) // it can't be set on a ribbon
                            {
                                ctl = topLevelControl.GetNextControl(ctl, true);
                            }
                            if (ctl == null)
                            {
                                // reverse search
                                ctl = topLevelControl.GetNextControl((Control)ribbonControl, false);
                                while (ctl != null && ((ctl is IRibbonControl) || ctl.Parent is IRibbonControl)) // it can't be set on a ribbon
                                {
                                    ctl = topLevelControl.GetNextControl(ctl, false);
                                }
                            }
                            // When no other control can take focus, focus falls back to the ribbon
                            // control.
                            if (ctl == null)
                            {
                                ctl = (Control)ribbonControl;
                            }
                            ctl.Focus();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// When no popup is active and a native text box belonging to another element has focus,
        /// focus returns to the previous control or the ribbon. A focused text box inside this
        /// element keeps focus.
        /// </summary>
        internal void FocusNativeTextBox()
        {
            IRibbonControl owner = RibbonItem.RibbonControl;
            if (owner != null)
            {
                if (ContainerStateData.Current == null || !ContainerStateData.IsActive)
                {
                    if ((PopupHost == null) || (!PopupHost.Visible))
                    {
                        IntPtr hWnd = Win32.GetFocus();
                        if (hWnd != IntPtr.Zero)
                        {
                            Control focused = Control.FromHandle(hWnd);
                            TextBox tb = focused as TextBox;
                            if (tb != null)
                            {
                                // Text boxes map back to their elements through Tag; a text box
                                // without one is left alone.
                                Element element = tb.Tag as Element;
                                if (element != null)
                                {
                                    while (element != null && element != this) // search the parent
                                    {
                                        element = element.Parent;
                                    }
                                    if (element == null && !UiHelpers.RestorePreviousFocus(owner))
                                    {
                                        ((Control)owner).Focus();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        internal bool TryFocusTextBox(TextBox textBox)
        {
            bool result = false;
            if (textBox.Focused)
            {
                result = true; // keep the focus
            }
            else
            {
                if (textBox.CanFocus)
                {
                    // The flag lets focus handlers tell this focus change from one made by the
                    // user. It is cleared even if Focus returns false.
                    IsFocusingProgrammatically = true;
                    result = textBox.Focus();
                    IsFocusingProgrammatically = false;
                }
            }
            return result;
        }

        #endregion

        #region Refresh

        /// <summary>
        /// No measuring happens while the item is initializing or while the ribbon cannot update
        /// its layout; the result is then false.
        /// </summary>
        internal bool TryRecalculateSize(GroupSizing sizing)
        {
            bool result = false;
            if (!RibbonItem.Initializing)
            {
                IRibbonControl control = RibbonItem.RibbonControl;
                MellaRa ribbon = control as MellaRa;
                if (ribbon != null && ribbon.CanUpdateLayout())
                {
                    RibbonUtil.ReserveSpaceTop(7);
                    // Measuring runs under the shared lock also used by the hover timer.
                    lock (RibbonUtil.SyncLock)
                    {
                        RibbonUtil.ReserveSpaceBottom(7);
                        result = CanFitInSize(sizing, control.XStyleSet);
                    }
                    RibbonUtil.ReserveSpaceLeft(7);
                }
            }
            return result;
        }

        internal void MarkDragStart()
        {
            // Only a drag with the left button held keeps the hover entry alive.
            if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
                ThreadItemsMove(this);
            }
        }

        internal void RefreshStyles()
        {
            IRibbonControl control = RibbonItem.RibbonControl;
            if (control != null)
            {
                // While updates are suppressed, styles are not applied here; a full update is
                // requested instead.
                if (control.UpdatingSuppressed)
                {
                    control.Update(true, true);
                    return;
                }
                RibbonUtil.ReserveSpaceTop(8);
                lock (RibbonUtil.SyncLock)
                {
                    RibbonUtil.ReserveSpaceBottom(8);
                    ApplyStyle2(control.XStyleSet);
                }
                RibbonUtil.ReserveSpaceLeft(8);
                RefreshIfVisible();
            }
        }

        internal void RefreshIfVisible()
        {
            if (IsVisible)
            {
                RefreshRibbon();
            }
        }

        /// <summary>
        /// Items in popups or the application panel never refresh the ribbon layout. Items in
        /// groups, and in toolbars inside groups, clear the group's size caches before the update.
        /// </summary>
        internal void RefreshRibbon()
        {
            IRibbonItem owner = RibbonItem.Owner;
            if (owner != null && PopupHost == null && !IsInsideApplicationPanel)
            {
                IRibbonControl control = owner.RibbonControl;
                if (control != null)
                {
                    // A status bar as the first root child always forces the plain update path.
                    if (control.UpdatingSuppressed || IsFollowedByStatusBar)
                    {
                        control.Update(false, true);
                        return;
                    }
                    if (control is MellaRa)
                    {
                        if (owner is RibbonToggleGroup)
                        {
                            owner = owner.Owner;
                        }
                        if (owner is RibbonToolBar)
                        {
                            owner = owner.Owner;
                        }
                        RibbonGroup group = owner as RibbonGroup;
                        if (group != null)
                        {
                            if (group.Visible)
                            {
                                group.XRibbonGroup?.ClearSizeCaches();
                            }
                            control.Update(false, true);
                        }
                        if (owner is RibbonConfigToolBar || owner is RibbonTopToolBar || owner is RibbonBottomToolBar)
                        {
                            control.Update(false, true);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// True when the nearest visible sibling on either side is a separator (RibbonSeparator2). Hidden siblings
        /// are skipped in both directions.
        /// </summary>
        internal bool IsAdjacentToSeparator
        {
            get
            {
                Element parent = Parent;
                if (parent != null)
                {
                    // search sibling elements
                    ElementList children = parent.Children;
                    int indOfThis = children.IndexOf(this);
                    int i = indOfThis;
                    do
                    {
                        i--;
                    } while ((i >= 0) && (((Element)children[i]).Visible == false));
                    int j = indOfThis;
                    do
                    {
                        j++;
                    } while ((j < children.Count) && (((Element)children[j]).Visible == false));

                    if (((i >= 0) && (children[i] is RibbonSeparator2))
                        || ((j < children.Count) && (children[j] is RibbonSeparator2)))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// A neighbour flag is set when a visible item that is not a separator lies on that side.
        /// Inside a toggle group, any visible sibling sets the flag, and the search then continues
        /// in the group's owner list for the sides still unset.
        /// </summary>
        internal void GetDropNeighbors(out bool hasSeparator1, out bool hasSeparator2)
        {
            IRibbonItem ribbonItem = RibbonItem;
            IRibbonItem owner = RibbonItem.Owner;
            hasSeparator1 = false;
            hasSeparator2 = false;
            if (owner is RibbonToggleGroup)
            {
                ArrayList al = owner.GetItems(ItemListType.Items).GetInnerList();
                int ind = al.IndexOf(ribbonItem);
                int i = ind - 1;
                while ((i >= 0) && (((RibbonItem)al[i]).Visible == false))
                {
                    // skip invisible ribbonItems
                    i--;
                }
                if (i >= 0)
                {
                    hasSeparator1 = true;
                }
                i = ind + 1;
                while ((i < al.Count) && (((RibbonItem)al[i]).Visible == false))
                {
                    // skip invisible ribbonItems
                    i++;
                }
                if (i < al.Count)
                {
                    hasSeparator2 = true;
                }
                ribbonItem = owner;
                owner = owner.Owner;
            }

            ArrayList al2 = owner.GetItems(ItemListType.Items).GetInnerList();
            int ind2 = al2.IndexOf(ribbonItem);
            // The item may be missing from the owner's list; the flags then keep what the toggle
            // group found.
            if (ind2 < 0)
            {
                return;
            }
            if (!hasSeparator1)
            {
                int i = ind2 - 1;
                while ((i >= 0) && (((RibbonItem)al2[i]).Visible == false))
                {
                    // skip invisible ribbonItems
                    i--;
                }
                if (i >= 0)
                {
                    if (!(al2[i] is RibbonSeparator))
                    {
                        hasSeparator1 = true;
                    }
                }
            }
            if (!hasSeparator2)
            {
                int i = ind2 + 1;
                while ((i < al2.Count) && (((RibbonItem)al2[i]).Visible == false))
                {
                    // skip invisible ribbonItems
                    i++;
                }
                if (i < al2.Count)
                {
                    if (!(al2[i] is RibbonSeparator))
                    {
                        hasSeparator2 = true;
                    }
                }
            }
        }

        #region internal fields
        private object _userData;

        private ContainerStateData _popupHost;
        private bool _refreshSuppressed;
        private SupportedGroupSizing _supportedSizing;
        private string _keyTip = string.Empty;
        private string _toolTip = string.Empty;
        bool _hotState;
        private FloatieAccessibleObject accObject;
        #endregion

        #region IRibbonItem synchronize
        /// <summary>
        /// One entry per UI thread holds the element currently hovered in a menu context, plus the
        /// context used to post back to that thread.
        /// </summary>
        private class ThreadHoverEntry
        {
            internal int ThreadId;
            internal SynchronizationContext SyncContext;
            internal XRibbonElement Element;
            internal long LastTouchTicks;
        }
        private static List<ThreadHoverEntry> _threadItems = new List<ThreadHoverEntry>();
        /// <summary>
        /// Polls every 100 ms for hover entries that have rested long enough to open a sub-menu or
        /// close sibling popups.
        /// </summary>
        private static System.Threading.Timer _mdown = new System.Threading.Timer(new TimerCallback(TimerFunction), null, 100, 100);

        private static bool _enterLeave = true;

        private static void TimerFunction(object state)
        {
            long now = DateTime.UtcNow.Ticks;

            RibbonUtil.ReserveSpaceTop(9);
            lock (RibbonUtil.SyncLock)
            {
                RibbonUtil.ReserveSpaceBottom(9);
                for (int i = 0; i < _threadItems.Count; i++)
                {
                    ThreadHoverEntry it = _threadItems[i];
                    // Hover entries older than 4,000,000 ticks (0.4 s, since a tick is 100 ns)
                    // fire once; resetting LastTouchTicks to 0 keeps the same hover from firing
                    // again until it is touched anew.
                    if (it.LastTouchTicks != 0 && Math.Abs(now - it.LastTouchTicks) > 4000000)
                    {
                        it.LastTouchTicks = 0;
                        // The timer runs on a thread-pool thread, so the work is posted to the UI
                        // thread that registered the entry; the element is passed as state, not
                        // read inside the lambda.
                        it.SyncContext.Post((obj) =>
                        {
                            XRibbonElement element = (XRibbonElement)obj;
                            Control host = element.HostControl;
                            // The element may have been hidden or its host disposed in the 0.4 s
                            // since the hover began, so the check is repeated on the UI thread
                            // before any popup is opened.
                            if (host != null && !host.IsDisposed && host.Visible && element.IsVisible)
                            {
                                XRibbonSplitButton xsb = element as XRibbonSplitButton;
                                if (xsb != null)
                                {
                                    // The drop-down opens only after every popup stacked above
                                    // this element's own popup host has closed, and not while the
                                    // split part is pressed.
                                    if (!xsb.IsDroppedDown && ClosePopupsAbove(element) && !xsb.SplitButton.MouseDown)
                                    {
                                        xsb.ShowDropDown();
                                    }
                                }
                                else if (element is XRibbonMenu || element is XRibbonGallery)
                                {
                                    XRibbonDropDownBase xas = (XRibbonDropDownBase)element;
                                    if (!xas.IsDroppedDown && ClosePopupsAbove(element))
                                    {
                                        xas.ShowDropDown();
                                    }
                                }
                                else
                                {
                                    ClosePopupsAbove(element);
                                }
                            }
                        }, it.Element);
                    }
                }
            }
            RibbonUtil.ReserveSpaceLeft(9);
        }

        /// <summary>
        /// Closes the current popup repeatedly until the element's own host (or none) is on top.
        /// Returns false, leaving the rest open, when a DropDownPanel or PopupPositioner is reached
        /// first.
        /// </summary>
        private static bool ClosePopupsAbove(XRibbonElement element)
        {
            ContainerStateData host = element.PopupHost;
            while (true)
            {
                ContainerStateData current = ContainerStateData.Current;
                if (current == null || current == host)
                {
                    return true;
                }
                if (current is DropDownPanel || current is PopupPositioner)
                {
                    return false;
                }
                // Close is expected to make ContainerStateData.Current move to the next popup;
                // otherwise this loop would not end.
                current.Close();
            }
        }

        /// <summary>
        /// Drops this thread's entry when its element belongs to the given view or no longer has a
        /// host control.
        /// </summary>
        internal static void RemoveThreadEntryForView(XView host)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            RibbonUtil.ReserveSpaceTop(10);
            lock (RibbonUtil.SyncLock)
            {
                RibbonUtil.ReserveSpaceBottom(10);
                int index = -1;
                for (int i = 0; i < _threadItems.Count; i++)
                {
                    ThreadHoverEntry it = _threadItems[i];
                    if (it.ThreadId == threadId)
                    {
                        Control ch = it.Element.HostControl;
                        if (ch == null || ch == host)
                        {
                            index = i;
                        }
                        break;
                    }
                }
                if (index >= 0)
                {
                    _threadItems.RemoveAt(index);
                }
            }
            RibbonUtil.ReserveSpaceLeft(10);
        }

        /// <summary>
        /// Removes this thread's entry only if it still points at the given element; hover moving
        /// to another element has already replaced it.
        /// </summary>
        private static void ThreadItemsRemove(XRibbonElement host)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            RibbonUtil.ReserveSpaceTop(11);
            lock (RibbonUtil.SyncLock)
            {
                RibbonUtil.ReserveSpaceBottom(11);
                int index = -1;
                for (int i = 0; i < _threadItems.Count; i++)
                {
                    ThreadHoverEntry it = _threadItems[i];
                    if (it.ThreadId == threadId)
                    {
                        if (it.Element == host)
                        {
                            index = i;
                        }
                        // Each thread has at most one entry, so the search stops at the first
                        // match for the thread.
                        break;
                    }
                }
                if (index >= 0)
                {
                    _threadItems.RemoveAt(index);
                }
            }
            RibbonUtil.ReserveSpaceLeft(11);
        }

        /// <summary>
        /// Records the hovered element for the calling thread, reusing that thread's entry. A
        /// thread with no SynchronizationContext is never tracked, because the timer could not post
        /// back to it.
        /// </summary>
        private static void ThreadItemsAdd(XRibbonElement host)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            RibbonUtil.ReserveSpaceTop(12);
            lock (RibbonUtil.SyncLock)
            {
                RibbonUtil.ReserveSpaceBottom(12);
                ThreadHoverEntry it = null;
                for (int i = 0; i < _threadItems.Count; i++)
                {
                    ThreadHoverEntry item_j = _threadItems[i];
                    if (item_j.ThreadId == threadId)
                    {
                        it = item_j;
                        break;
                    }
                }
                if (it == null)
                {
                    SynchronizationContext sc = SynchronizationContext.Current;
                    if (sc == null)
                    {
                        return;
                    }
                    it = new ThreadHoverEntry();
                    it.ThreadId = threadId;
                    it.SyncContext = sc;
                    _threadItems.Add(it);
                }
                // Setting the timestamp restarts the 0.4 s delay, so the timer measures from the
                // most recent hover.
                it.LastTouchTicks = DateTime.UtcNow.Ticks;
                it.Element = host;
            }
            RibbonUtil.ReserveSpaceLeft(12);
        }

        /// <summary>
        /// Refreshes the timestamp of an existing entry only; it never adds one.
        /// </summary>
        private static void ThreadItemsMove(XRibbonElement host)
        {
            int threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            RibbonUtil.ReserveSpaceTop(13);
            lock (RibbonUtil.SyncLock)
            {
                RibbonUtil.ReserveSpaceBottom(13);
                for (int i = 0; i < _threadItems.Count; i++)
                {
                    ThreadHoverEntry it = _threadItems[i];
                    if (it.ThreadId == threadId && it.Element == host)
                    {
                        it.LastTouchTicks = DateTime.UtcNow.Ticks;
                        break;
                    }
                }
            }
            RibbonUtil.ReserveSpaceLeft(13);
        }

        /// <summary>
        /// Clearing _enterLeave while IsHot changes stops UpdateHotState from registering hover
        /// entries, firing hover feedback or probing the cursor. The previous value is restored
        /// afterwards.
        /// </summary>
        internal static void SetHotWithoutEvents(Element element, bool value)
        {
            bool ennterLeave = _enterLeave;
            _enterLeave = false;
            element.IsHot = value;
            _enterLeave = ennterLeave;
        }

        #endregion

    }
}
