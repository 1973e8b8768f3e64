using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using System.Linq;
using System.ComponentModel;

namespace C1.Win.Ribbon
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class XRibbonGroup : DockPanel, IRibbonElement
    {
        private DockPanel _captionPanel;
        private RowPanel _rowPanel;
        private GroupLabelElement _textBox;
        private GroupSizing _sizing;
        private bool _mouseCaptured;
        private bool _forceTrimmed;
        private List<XRibbonElement> _hiddenElementsCache;
        private Dictionary<GroupSizing, int> _groupWidths;
        private Dictionary<GroupSizing, int> _groupWidthsPrevious;
        readonly FlowPanel _groupPanel;
        readonly XRibbonGroupLauncher _dialogLauncher;
        readonly RowPanel _dialogLauncherPanel;
        int _bodyHeight;
        int _measuredWidth;
        readonly Element _groupSeparator;
        bool _cacheSuspended;
        string _text = string.Empty;
        bool _canCollapse = true;
        string _normalSizeKey = string.Empty;
        string _trimmedSizeKey = string.Empty;
        string _keyTip = string.Empty;

        /// <summary>
        /// Docking order matters: the separator is docked right first so it spans the full height,
        /// then the caption panel is docked bottom, and the row panel fills what remains.
        /// </summary>
        internal XRibbonGroup(IRibbonItem parent)
        {
            this._groupWidths = new Dictionary<GroupSizing, int>();
            this._groupWidthsPrevious = new Dictionary<GroupSizing, int>();
            this.RibbonItem = parent;
            _groupSeparator = new Element();
            AddChild(Separator, DockStyle.Right);
            _captionPanel = new DockPanel();
            AddChild(_captionPanel, DockStyle.Bottom);
            _dialogLauncher = new XRibbonGroupLauncher(parent);
            _dialogLauncher.Visible = false;
            // The launcher docks right inside the caption panel so the label area fills only the
            // space left of it. It starts hidden until LauncherVisible is set.
            _captionPanel.AddChild(_dialogLauncher, DockStyle.Right);
            _dialogLauncherPanel = new RowPanel();
            _captionPanel.AddChild(_dialogLauncherPanel, DockStyle.Fill);
            _textBox = new GroupLabelElement(this);
            _dialogLauncherPanel.Children.Add(_textBox);
            _groupPanel = new FlowPanel();
            _rowPanel = new RowPanel();
            _rowPanel.Children.Add(ContentPanel);
            AddChild(_rowPanel, DockStyle.Fill);
            HitTestable = true;
            _hiddenElementsCache = new List<XRibbonElement>();
        }

        /// <summary>
        /// Safe to call repeatedly because the button is nulled after disposal.
        /// </summary>
        internal void DisposeGroupButton()
        {
            if (GroupButton != null)
            {
                GroupButton.Dispose();
                GroupButton = null;
            }
        }

        internal string NormalSizeKey
        {
            get
            {
                return _normalSizeKey;
            }
            set
            {
                _normalSizeKey = value;
            }
        }
        internal string TrimmedSizeKey
        {
            get
            {
                return _trimmedSizeKey;
            }
            set
            {
                _trimmedSizeKey = value;
            }
        }

        /// <summary>
        /// The launcher is added after the visible content buttons, and only when it is visible, so
        /// key tips never target a hidden launcher.
        /// </summary>
        internal void CollectElements(List<IKeyTipItem> elements)
        {
            RibbonUtil.CollectVisibleButtons(elements, ContentPanel.Children);
            if (_dialogLauncher.Visible)
            {
                elements.Add(_dialogLauncher);
            }
        }

        internal FlowPanel ContentPanel
        {
            get
            {
                return _groupPanel;
            }
        }
        internal XRibbonGroupLauncher Launcher
        {
            get
            {
                return _dialogLauncher;
            }
        }
        internal RowPanel LabelArea
        {
            get
            {
                return _dialogLauncherPanel;
            }
        }
        /// <summary>
        ///  For internal use; gets the element for the group's caption.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TextElement LabelElement
        {
            get
            {
                return _textBox;
            }
        }
        internal IconSet GroupIcons
        {
            get
            {
                // The cast in Group throws if RibbonItem is not a RibbonGroup.
                return Group.SharedItem.Icons;
            }
        }
        /// <summary>
        ///  For internal use; gets the ribbon item that owns this element.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IRibbonItem RibbonItem
        {
            get;
        }
        /// <summary>
        ///  Gets the height of the group's content area.
        /// </summary>
        internal int BodyHeight
        {
            get
            {
                return _bodyHeight;
            }
            private set
            {
                _bodyHeight = value;
            }
        }
        /// <summary>
        ///  For internal use; gets or sets the sizing state of the group.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GroupSizing Sizing
        {
            get
            {
                return _sizing;
            }
            // Collapsed is downgraded to CollapsedGalleries when galleries may not collapse, the
            // same as SetSizingSilently, so both paths store the same value.
            set
            {
                if (value == GroupSizing.Collapsed && !CanCollapseGalleries)
                {
                    value = GroupSizing.CollapsedGalleries;
                }
                if (_sizing != value)
                {
                    // wasFull is captured before the field changes. Going from Full to
                    // TrimGroupCaption skips the child refit, because in that step only the
                    // caption changes.
                    bool wasFull = _sizing == GroupSizing.Full;
                    _sizing = value;
                    IRibbonControl owner = RibbonItem.RibbonControl;
                    MellaRa ribbon = owner as MellaRa;
                    // Child refit and caption restyling run only when the owner is a MellaRa that
                    // passes ab(). Otherwise only the field changes.
                    if (ribbon != null && ribbon.CanUpdateLayout())
                    {
                        XStyleSet xstyleSet = owner.XStyleSet;
                        if (!wasFull || _sizing != GroupSizing.TrimGroupCaption)
                        {
                            ElementList children = RibbonItem.GetElements(ItemListType.Items);
                            if (children != null)
                            {
                                foreach (XRibbonElement child in children)
                                {
                                    child.CanFitInSize(value, xstyleSet);
                                }
                            }
                        }
                        if (ShowCaption == true)
                        {
                            _textBox.Text = _text;
                            _dialogLauncherPanel.Style = xstyleSet[XGroupStyles.GroupLabelArea];
                        }
                        else
                        {
                            _textBox.Text = string.Empty;
                            _dialogLauncherPanel.Style = xstyleSet[XGroupStyles.TrimmedLabelArea];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stores the sizing without refitting children or restyling the caption, so callers must
        /// make the visuals consistent themselves.
        /// </summary>
        internal void SetSizingSilently(GroupSizing val)
        {
            if (val == GroupSizing.Collapsed && !CanCollapseGalleries)
            {
                val = GroupSizing.CollapsedGalleries;
            }
            _sizing = val;
        }
        /// <summary>
        /// The caption shows only for the default sizing or Collapsed, and never while ForceTrimmed
        /// is set.
        /// </summary>
        internal bool ShowCaption
        {
            get
            {
                return !_forceTrimmed &&
                    (_sizing == default(GroupSizing) || _sizing == GroupSizing.Collapsed);
            }
        }
        internal RibbonGroup Group
        {
            get
            {
                return (RibbonGroup)RibbonItem;
            }
        }
        internal bool CanCollapseGalleries
        {
            get
            {
                return _canCollapse;
            }
            // Cached widths depend on whether galleries collapse, so the caches are dropped on
            // every change.
            set
            {
                if (_canCollapse != value)
                {
                    _canCollapse = value;
                    ClearSizeCaches();
                }
            }
        }
        internal int MeasuredWidth
        {
            get
            {
                return _measuredWidth;
            }
            set
            {
                _measuredWidth = value;
            }
        }
        internal string Text
        {
            get
            {
                return _text;
            }
            // Caption text affects measured widths, so the caches are cleared first. A relayout is
            // requested only when the caption is both shown and at default size. A hidden caption
            // is just marked dirty so the trimmed label re-renders with the new text.
            set
            {
                if (_text != value)
                {
                    _text = value;
                    ClearSizeCaches();
                    if (ShowCaption == true)
                    {
                        _textBox.Text = value;
                        if (_sizing == default(GroupSizing))
                        {
                            UpdateOwnerLayout();
                        }
                    }
                    else
                    {
                        _textBox.SetDirty();
                    }
                }
            }
        }
        internal bool LauncherVisible
        {
            get
            {
                return _dialogLauncher.Visible;
            }
            // Toggling the launcher changes the caption row width, so the caches are cleared and
            // the owner relaid out. Setting the same value does nothing.
            set
            {
                if (_dialogLauncher.Visible != value)
                {
                    _dialogLauncher.Visible = value;
                    ClearSizeCaches();
                    UpdateOwnerLayout();
                }
            }
        }
        internal bool LauncherEnabled
        {
            get
            {
                return _dialogLauncher.Enabled;
            }
            set
            {
                _dialogLauncher.Enabled = value;
            }
        }

        internal bool ForceTrimmed
        {
            get
            {
                return _forceTrimmed;
            }
            // Applies the same caption/style switch as Sizing. Without a ready MellaRa only the
            // label text is updated, because no style set is available.
            set
            {
                if (_forceTrimmed != value)
                {
                    _forceTrimmed = value;
                    ClearSizeCaches();
                    IRibbonControl owner = RibbonItem.RibbonControl;
                    MellaRa ribbon = owner as MellaRa;
                    if (ribbon != null && ribbon.CanUpdateLayout())
                    {
                        if (ShowCaption)
                        {
                            _dialogLauncherPanel.Style = owner.XStyleSet[XGroupStyles.GroupLabelArea];
                            _textBox.Text = _text;
                            if (_sizing == default(GroupSizing))
                            {
                                UpdateOwnerLayout();
                            }
                        }
                        else
                        {
                            _dialogLauncherPanel.Style = owner.XStyleSet[XGroupStyles.TrimmedLabelArea];
                            _textBox.Text = string.Empty;
                        }
                    }
                    else
                    {
                        if (ShowCaption)
                        {
                            _textBox.Text = _text;
                        }
                        else
                        {
                            _textBox.Text = string.Empty;
                        }
                    }
                }
            }
        }

        internal bool IsInQatDropDown
        {
            get
            {
                XRibbonDropDownPane pane = Parent as XRibbonDropDownPane;
                return pane != null && pane.OwnerDropDown is XRibbonQatGroupButton;
            }
        }

        internal bool IsQatOrTopToolBarOwner
        {
            get
            {
                // True when the owner is a top toolbar or a QAT shown above the ribbon. A QAT
                // owner below the ribbon, or a non-QAT owner, gives false.
                return RibbonItem.Owner is RibbonTopToolBar || (RibbonItem.Owner as RibbonQat)?.BelowRibbon == false;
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

        internal string LauncherToolTip
        {
            get
            {
                return _dialogLauncher.ToolTip;
            }
            set
            {
                _dialogLauncher.ToolTip = value;
            }
        }

        /// <summary>
        /// Determines whether the group is in design mode.
        /// </summary>
        /// <returns>True, if the group is in design mode. False, otherwise. </returns>
        internal bool IsInDesignMode()
        {
            IRibbonControl owner = RibbonItem.RibbonControl;
            return (owner != null && owner.DesignMode);
        }

        /// <summary>
        /// Gets the <see cref="XRibbonTab" /> control containing the <see cref="XRibbonGroup" />.
        /// </summary>
        internal XRibbonTab OwnerTab
        {
            get
            {
                RibbonTab ribbonTab = RibbonItem.Owner as RibbonTab;
                if (ribbonTab != null)
                {
                    return ribbonTab.XRibbonTab;
                }
                else
                {
                    return null;
                }
            }
        }

        internal RibbonLayout RibbonRendererSource
        {
            get
            {
                MellaRa ribbon = RibbonItem.RibbonControl as MellaRa;
                if (ribbon != null)
                {
                    return ribbon.LayoutRoot;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// For internal use; gets or sets the <see cref="XRibbonGroupButton" />.
        /// </summary>
        /// <value>The group button.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public XRibbonGroupButton GroupButton { get; set; }

        internal RibbonStyle RibbonStyleSetting
        {
            get
            {
                if (RibbonItem.RibbonControl != null)
                {
                    return RibbonItem.RibbonControl.RibbonStyle;
                }
                else
                {
                    return null;
                }
            }
        }

        internal Element Separator
        {
            get
            {
                return _groupSeparator;
            }
        }

        internal bool HasContent
        {
            get
            {
                return ContentPanel.Children.Count > 0;
            }
        }

        /// <summary>
        /// Simplified view reads the previous-width cache and the normal view reads the current
        /// one. SizeCounts below picks the same way, so the two must change together.
        /// RibbonRendererSource is null when the control is not a MellaRa, and both would then
        /// throw.
        /// </summary>
        internal bool HasElements
        {
            get
            {
                if (RibbonRendererSource.IsSimplifiedView)
                {
                    return _groupWidthsPrevious.Count > 0;
                }
                else
                {
                    return _groupWidths.Count > 0;
                }
            }
        }
        internal Dictionary<GroupSizing, int> SizeCounts
        {
            get
            {
                if (!RibbonRendererSource.IsSimplifiedView)
                {
                    return _groupWidths;
                }
                else
                {
                    return _groupWidthsPrevious;
                }
            }
        }

        internal bool CacheSuspended
        {
            get
            {
                return _cacheSuspended;
            }
            set
            {
                _cacheSuspended = value;
            }
        }
        internal void RefreshGalleries()
        {
            foreach (var child in ContentPanel.Children)
            {
                (child as XRibbonGallery)?.c();
            }
        }
        internal List<XRibbonGallery> GetGalleries()
        {
            // Only galleries whose z is positive are returned.
            return ContentPanel.Children.OfType<XRibbonGallery>().Where(gallery => gallery.z > 0).ToList();
        }
        /// <summary>
        /// Resets the cached list of group widths for each 
        /// <see cref="GroupSizing">sizing state</see>.
        /// </summary>
        internal void ClearSizeCaches()
        {
            if (!CacheSuspended)
            {
                _groupWidths.Clear();
                _groupWidthsPrevious.Clear();
            }
        }

        /// <summary>
        /// Gathers what is currently hidden: overflow items from the last visible container, plus,
        /// for hidden elements marked IsCompactQatItem, either their containers' overflow items or
        /// the element itself.
        /// </summary>
        internal List<XRibbonElement> CollectAllElements()
        {
            List<XRibbonElement> elementList = new List<XRibbonElement>();

            var container = ContentPanel.Children.Last as ToolBarGroup;
            if (container != null)
            {
                var elements = container.GetOverflowItems();
                if (elements.Count() > 0)
                    elementList.AddRange(elements);
            }

            var container2 = ContentPanel.Children.Last as CollapsibleGroup;
            if (container2 != null)
            {
                var elements = container2.GetOverflowItems();
                if (elements.Count() > 0)
                    elementList.AddRange(elements);
            }

            var hiddenElements = _hiddenElementsCache.Where(x => x.IsCompactQatItem).ToList();
            foreach (XRibbonElement ele in hiddenElements)
            {
                var splitButton = ele as ToolBarGroup;
                if (splitButton != null)
                {
                    var elements = splitButton.GetOverflowItems();
                    if (elements.Count() > 0)
                        elementList.AddRange(elements);
                }
                else
                {
                    var config = ele as CollapsibleGroup;
                    if (config != null)
                    {
                        var elements = config.GetOverflowItems();
                        if (elements.Count() > 0)
                            elementList.AddRange(elements);
                    }
                    else
                        elementList.Add(ele);
                }
            }
            return elementList;
        }
        /// <summary>
        /// Moves every child into the hidden cache. The cache is filled at the front so
        /// earlier-hidden elements stay after them and the original order is kept when restoring.
        /// </summary>
        internal void MoveElementsToOverflow()
        {
            var hiddenElements = new List<XRibbonElement>();
            foreach (XRibbonElement ele in ContentPanel.Children)
            {
                var container = ele as ToolBarGroup;
                if (container != null)
                {
                    container.MoveChildrenToOverflow();
                }
                var container2 = ele as CollapsibleGroup;
                if (container2 != null)
                {
                    container2.MoveChildrenToOverflow();
                }
                hiddenElements.Add(ele);
            }
            ContentPanel.Children.Clear();
            _hiddenElementsCache.InsertRange(0, hiddenElements);
        }

        /// <summary>
        /// Trims one step at a time. A container gives up its last child first and stays visible
        /// while it still has children. Only an emptied container or a plain element leaves the
        /// panel. It goes to the front of the cache to keep left-to-right order.
        /// </summary>
        internal void MoveLastElementToOverflow()
        {
            XRibbonElement element = ContentPanel.Children.Last as XRibbonElement;
            if (element != null)
            {
                ToolBarGroup container = element as ToolBarGroup;
                if (container != null)
                {
                    container.MoveLastChildToOverflow();
                    if (container.Children.Count > 0)
                    {
                        return;
                    }
                }

                CollapsibleGroup container1 = element as CollapsibleGroup;
                if (container1 != null)
                {
                    container1.MoveLastChildToOverflow();
                    if (container1.Children.Count > 0)
                    {
                        return;
                    }
                }

                ContentPanel.Children.Remove(element);
                _hiddenElementsCache.Insert(0, element);
            }
        }

        /// <summary>
        /// Visible containers restore their overflow first. Then the hidden cache is appended in
        /// order and its containers are restored too, before the cache is cleared so nothing is
        /// restored twice.
        /// </summary>
        internal void RestoreOverflowElements()
        {
            foreach (XRibbonElement child in ContentPanel.Children)
            {
                var container = child as ToolBarGroup;
                if (container != null)
                {
                    container.RestoreOverflowItems();
                }
                var container1 = child as CollapsibleGroup;
                if (container1 != null)
                {
                    container1.RestoreOverflowItems();
                }
            }

            if (_hiddenElementsCache.Count > 0)
            {
                ContentPanel.Children.AddRange(_hiddenElementsCache);

                foreach (var config in _hiddenElementsCache.Where(x => x is ToolBarGroup))
                {
                    ((ToolBarGroup)config).RestoreOverflowItems();
                }

                foreach (var config in _hiddenElementsCache.Where(x => x is CollapsibleGroup))
                {
                    ((CollapsibleGroup)config).RestoreOverflowItems();
                }

                _hiddenElementsCache.Clear();
            }
        }

        internal void UpdateOwnerLayout()
        {
            IRibbonItem rg = RibbonItem.Owner;
            if (rg != null)
            {
                IRibbonControl ribbon = rg.RibbonControl;
                if (ribbon != null && IsVisible)
                {
                    // Relayout is skipped for invisible groups and for groups without an owner or
                    // control.
                    ribbon.Update(false, true);
                }
            }
        }

        internal void RefreshOwnerButton()
        {
            RibbonQatGroupButton qatButton = RibbonItem.Owner as RibbonQatGroupButton;
            if (qatButton != null)
            {
                qatButton.XRibbonQatGroupButton.UpdateLabel();
            }
            else
            {
                XRibbonDropDownPane pane = Parent as XRibbonDropDownPane;
                if (pane != null && pane.OwnerDropDown is XRibbonGroupButton)
                {
                    ((XRibbonGroupButton)pane.OwnerDropDown).UpdateLabel();
                }
            }
        }

        protected override bool UpdateStyle(DynamicStyle ds, Element te)
        {
            // Only GroupLabelText is handled here. It uses the disabled color whenever this group
            // or its tab is disabled. Other styles return false so they keep their default
            // handling.
            StyleColorSet colors = ((XStyleSet)ds.Owner).RibbonStyle.ColorSet;
            if (ds.Name == "GroupLabelText")
            {
                ds.ForeColor = colors[IsEnabled ? StyleColor.GroupLabelText : StyleColor.GroupLabelTextDisabled];
                return true;
            }
            return false;
        }

        private bool UseSimplifiedLayout
        {
            get
            {
                return RibbonRendererSource.IsSimplifiedView && !IsInQatDropDown;
            }
        }

        /// <summary>
        /// Content height is the theme's content area height in device pixels, minus the tab area
        /// paddings. The body height is that minus the caption row. For example, 92 − 2 − 2 = 88
        /// total, and with a 23-pixel caption row the body is 65.
        /// </summary>
        internal void ApplyStyles(XStyleSet styleSet)
        {
            RibbonStyle style = styleSet.RibbonStyle;
            int controlHeight = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(style.ConstSet[StyleConst.ContentAreaHeight]);
            if (UseSimplifiedLayout)
            {
                controlHeight = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(style.ConstSet[StyleConst.SimplifiedContentAreaHeight]);
            }

            controlHeight -= styleSet[XRibbonStyles.TabContentArea].Padding.Height;
            controlHeight -= styleSet[XRibbonStyles.TabPagesArea].Padding.Height;

            Height = controlHeight;
            Style = styleSet[XCommonStyles.SpreadContents];
            // A group shown in a popup pane gets no separator.
            if (Parent is GroupPopupPane)
            {
                Separator.Visible = false;
            }
            else
            {
                Separator.Width = ((ISupportDpi)RibbonItem).LogicalToDeviceUnits(1);
                Separator.Style = styleSet[XGroupStyles.GroupSeparator];
                Separator.Visible = true;
            }
            _rowPanel.Style = styleSet[XGroupStyles.CenterGroupPane];
            ContentPanel.Style = styleSet[XGroupStyles.GroupContentArea];
            _captionPanel.Style = styleSet[XGroupStyles.GroupCaptionArea];
            // -1 resets the label height so it is re-measured under the new style.
            _textBox.Height = -1; // reset
            _textBox.Style = styleSet[XGroupStyles.GroupLabelText];

            if (ShowCaption == true)
            {
                _dialogLauncherPanel.Style = styleSet[XGroupStyles.GroupLabelArea];
            }
            else
            {
                _dialogLauncherPanel.Style = styleSet[XGroupStyles.TrimmedLabelArea];
            }

            if (UseSimplifiedLayout)
            {
                _captionPanel.Visible = false;
            }
            else
            {
                _captionPanel.Visible = true;
            }

            var size = style.GlyphSet.GetSize(StyleGlyph.DialogLauncher);
            int desireContentHeight = styleSet[XGroupStyles.LauncherInner].InflateHeight(size.Height);

            // The caption row is as tall as the larger of the styled label height and the launcher
            // glyph with its padding, so neither is clipped.
            _dialogLauncherPanel.Height = Math.Max(_dialogLauncherPanel.Style.InflateHeight(styleSet.GroupLabelHeight), desireContentHeight);

            _dialogLauncher.ApplyStyle2(styleSet);

            BodyHeight = controlHeight - _dialogLauncherPanel.Height;

            foreach (var child in ContentPanel.Children)
            {
                var element = child as XRibbonElement;
                if (element != null)
                {
                    element.ApplyStyle2(styleSet);
                }
            }
        }

        internal bool IsSimplifiedTabLayout
        {
            get
            {
                return OwnerTab != null && OwnerTab.IsGroupContainerVisible && RibbonRendererSource != null &&
                    RibbonRendererSource.IsSimplifiedView;
            }
        }

        internal void UpdatePressedState(MouseEventArgs e)
        {
            // The right-click capture is dropped once the pointer is no longer hot on an enabled
            // path or has left the caption area. So a context menu opens only when the button is
            // released over the caption.
            if (_mouseCaptured)
            {
                if (!IsHot && (IsEnabled || !RibbonUtil.HasHotEnabledParent(this)) ||
                    !((XView)HostControl).GetBounds(_captionPanel).Contains(e.Location))
                {
                    _mouseCaptured = false;
                }
            }
        }

        internal void MarkPressed(MouseEventArgs e)
        {
            _mouseCaptured = true;
            UpdatePressedState(e);
        }

        internal void HandleRightClick(MouseEventArgs e)
        {
            UpdatePressedState(e);
            if (_mouseCaptured)
            {
                _mouseCaptured = false;
                MellaRa ribbon = RibbonItem.RibbonControl as MellaRa;
                if (ribbon != null && ribbon.AllowContextMenu)
                {
                    bool isForDesign = false;
                    // A menu raised from inside the QAT group drop-down is opened in its design
                    // variant.
                    XRibbonDropDownPane popupForm = (XRibbonDropDownPane)GetParentOfType(typeof(XRibbonDropDownPane));
                    if (popupForm != null && popupForm.OwnerDropDown is XRibbonQatGroupButton)
                    {
                        isForDesign = true;
                    }
                    ribbon.LayoutRoot.MinimizedDropDown.ShowItemContextMenu(RibbonItem, isForDesign, false,
                        HostControl.PointToScreen(e.Location), null);
                }
            }
        }

        /// <summary>  
        /// Gets a value indicating whether the group and its tab are enabled.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                bool enabled = base.IsEnabled;
                if (enabled)
                {
                    // A group counts as disabled when its tab is disabled, even if the group
                    // itself is enabled.
                    RibbonTab ribbonTab = ((RibbonGroup)RibbonItem)?.Tab;
                    if (ribbonTab != null)
                    {
                        enabled = ribbonTab.Enabled;
                    }
                }
                return enabled;
            }
        }

        /// <summary>
        /// Returns the element at the hit test location.
        /// </summary>
        /// <param name="pt">The point to test.</param>
        /// <returns>The element at the test point.</returns>
        public override Element HitTest(Point pt)
        {
            // If it is in the design mode then the HitTest method is overriden to allow
            // using a designer with a ribbon group (also at the RibbonQat). 
            if (!IsInDesignMode())
                return base.HitTest(pt);

            // Design-time hit testing walks children from topmost to bottommost in local
            // coordinates. The point is shifted back before the group's own margin-deflated bounds
            // are checked, so the group itself can be picked in a designer.
            if (!Visible)
                return null;
            if (!Bounds.Contains(pt))
                return null;

            if (HasChildren)
            {
                pt.Offset(-Bounds.X, -Bounds.Y);
                for (int i = Children.Count - 1; i >= 0; i--)
                {
                    Element child = Children[i];
                    if (child != null)
                    {
                        Element element = child.HitTest(pt);
                        if (element != null)
                            return element;
                    }
                }
                pt.Offset(Bounds.X, Bounds.Y);
            }

            Rectangle hitRect = RenderStyle.MarginsRtl.Deflate(Bounds);

            if (!hitRect.Contains(pt))
                return null;

            // the element is hit
            return this;
        }

        protected override void OnStateChanged(ElementFlags oldFlags)
        {
            base.OnStateChanged(oldFlags);

            // MouseHover state

            bool isHot = IsHot;
            // The hot flag is re-checked against the real cursor position inside the
            // margin-deflated bounds, so hover is only reported when the mouse is really over this
            // window and group. The row and caption panels mirror the result, and enter/leave
            // fires only on an actual change.
            if (isHot != ((oldFlags & ElementFlags.IsHot) == ElementFlags.IsHot))
            {
                bool hovered = false;
                XView view = (XView)HostControl;
                if (view != null && IsVisible && IsEnabled &&
                    !view.IsDisposed && UiHelpers.IsMouseOverWindow(view.Handle))
                {
                    Rectangle rc = view.GetBounds(this);
                    rc = RenderStyle.MarginsRtl.Deflate(rc);
                    Point pt = view.PointToClient(Control.MousePosition);
                    if (rc.Contains(pt))
                    {
                        hovered = true;
                    }
                }
                if (isHot != hovered)
                {
                    SetFlags(ElementFlags.IsHot, hovered, false);
                }

                // Synchronize states.
                _rowPanel.IsHot = hovered;
                _captionPanel.IsHot = hovered;

                if (hovered != ((oldFlags & ElementFlags.IsHot) == ElementFlags.IsHot))
                {
                    if (hovered)
                    {
                        OnHotEnter();
                    }
                    else
                    {
                        OnHotLeave();
                    }
                }
            }
        }

        /// <summary>
        ///  Raises the OnMouseDown event for chaining.
        /// </summary>
        public override void OnMouseDown(MouseEventArgs e)
        {
            // If the right mouse button is pressed, remember it. The context menu
            // is opened on mouse up.
            if (e.Button == MouseButtons.Right)
            {
                MarkPressed(e);
            }

            // Input is forwarded only when the group is enabled and hot. The right-button capture
            // above is recorded regardless.
            if (IsEnabled && IsHot)
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        ///  Raises the OnMouseUp event for chaining.
        /// </summary>
        public override void OnMouseUp(MouseEventArgs e)
        {
            // Mouse-up on a disabled group re-marks the nearest enabled parent as hot. On an
            // enabled group that is not hot it only restores hot, and the first hot release is
            // forwarded to the base.
            if (!IsEnabled)
            {
                // Reactivate the nearest enabled parent element.
                Element parent = RibbonUtil.GetEnabledParent(this);
                if (parent != null)
                {
                    parent.IsHot = true;
                }
            }
            else if (!IsHot)
            {
                IsHot = true;
            }
            else
            {
                base.OnMouseUp(e);
            }
            // If the right mousebutton pressed, popup the context menu on MouseUp. Do no use 
            // MouseClick or this method would be called too late.
            if (e.Button == MouseButtons.Right)
            {
                HandleRightClick(e);
            }
        }

        public override void Layout(Graphics g)
        {
            if (IsDirty)
            {
                base.Layout(g);
                int size = Width;
                int size2 = Height;
                // Inside a popup the drop-down host is sized to the group plus 2 pixels of width
                // and 4 pixels of height, unless the popup is being resized.
                if (Parent is GroupPopupPane)
                {
                    ContainerStateData state = ((GroupPopupPane)Parent).OwnerDropDown.DropDownHost;
                    if (!state.IsResizing)
                    {
                        size += 2;
                        size2 += 4;
                        state.HostControl.SetBounds(0, 0, size, size2);
                    }
                }
            } // if IsDirty
        }

        /// <summary>
        ///  Gets the name exposed to UI automation.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string UiaName
        {
            get
            {
                return Text;
            }
        }

        internal void OnHotEnter()
        {
            RibbonGroup group = RibbonItem as RibbonGroup;
            if (group != null)
            {
                group.OnMouseEnter();
            }
        }

        internal void OnHotLeave()
        {
            RibbonGroup group = RibbonItem as RibbonGroup;
            if (group != null)
            {
                group.OnMouseLeave();
            }
        }
    }
}
