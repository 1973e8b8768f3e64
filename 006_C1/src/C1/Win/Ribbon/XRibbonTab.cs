namespace C1.Win.Ribbon
{
    using C1.Framework;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Ribbon tab element: a radio-style caption with an optional icon. It owns the groups shown in
    /// the content area and also acts as the key tip container for those groups.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class XRibbonTab : RadioButtonElement, IRibbonElement, IToolTipElement, global::IKeyTipItem, global::IKeyTipContainer
    {
        private RibbonTabColor tabColor;
        private string keyTipText = string.Empty;
        private global::GroupContainer groupContainer;
        private bool trackingMouse;
        private bool autoToolTip;
        private bool clickedOnMouseDown;
        private readonly IconElementWithStates tabIcon;
        private readonly List<XRibbonGroup> groups = new List<XRibbonGroup>();
        private readonly List<XRibbonGroupButton> groupButtons = new List<XRibbonGroupButton>();
        private readonly IconSet icons = new IconSet();
        private global::LabelElement label;
        private readonly global::IsBackstageOpen contentHost;
        private GroupsDropDown overflowDropDown;
        private bool allowGroupDisplay = true;
        private bool allowDropDown = true;

        internal XRibbonTab(IRibbonItem owner)
        {
            this.RibbonItem = owner;
            this.ToolTipText = string.Empty;
            this.contentHost = new global::IsBackstageOpen(this);
            this.tabIcon = new IconElementWithStates(this.RibbonItem);
            this.TabIcon.AllowImageScaling = true;
            this.TabIcon.Visible = false;
            this.label = new global::LabelElement(null);
            base.Children.Add(this.TabIcon);
            base.Children.Add(this.label);
            this.groupContainer = new global::GroupContainer(this.RibbonItem);
            this.Icons.CollectionChanged += new NotifyCollectionChangedEventHandler(this.OnIconsChanged);
        }

        internal void ResetContent()
        {
            // After a reset, icon changes no longer trigger a ribbon refresh.
            this.Icons.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.OnIconsChanged);
            this.ContentArea.Children.Clear();
            this.DisposeOverflowDropDown();
            this.ClearGroupButtons();
            this.Groups.Clear();
        }

        string global::IKeyTipItem.GetKeyTipText()
        {
            string text = string.Empty;
            if (base.IsVisible)
            {
                text = this.keyTipText;
                // An explicit key tip wins. Otherwise the mnemonic from the caption is used. A
                // hidden tab yields an empty key tip.
                if (text.Length == 0)
                {
                    text = RibbonUtil.GetMnemonicKey(this.Text);
                }
            }
            return text;
        }

        Point global::IKeyTipItem.ComputeKeyTipLocation(Size popupSize, Rectangle bounds)
        {
            // The key tip is centred horizontally and placed three quarters of the way down the
            // tab. For example, bounds X=10, width 100 with a popup width 20 gives x = 50. A
            // height of 24 at Y=0 gives y = 18.
            return new Point((bounds.Width - popupSize.Width) / 2 + bounds.X, ((bounds.Height * 3) / 4) + bounds.Y);
        }

        global::IKeyTipContainer global::IKeyTipItem.GetKeyTipContainer()
        {
            // The tab is selected first so that its groups are the ones whose key tips come next.
            // Pending messages are pumped before the tab is returned as the container.
            base.PerformClick();
            Application.DoEvents();
            return this;
        }

        void global::IKeyTipContainer.RegisterKeyTips(List<global::IKeyTipItem> list)
        {
            if (base.Checked)
            {
                MellaRa ribbon = (MellaRa) this.RibbonItem.RibbonControl;
                ElementList children = this.ContentArea.Children;
                // When the ribbon is minimized, the groups live in the overflow drop-down pane
                // rather than in the content area.
                if (ribbon.Minimized && (this.OverflowDropDown != null))
                {
                    children = (this.OverflowDropDown.DropDownPane as GroupsDropDownPane).GroupPanel.Children;
                }
                for (int i = 0; i < children.Count; i++)
                {
                    Element element = children[i];
                    if (element.Visible)
                    {
                        if (element is XRibbonGroupButton)
                        {
                            list.Add((global::IKeyTipItem) element);
                        }
                        else
                        {
                            XRibbonGroup group = element as XRibbonGroup;
                            if (group != null)
                            {
                                group.CollectElements(list);
                            }
                        }
                    }
                }
            }
        }

        void global::IKeyTipContainer.ClearKeyTips()
        {
            if (this.OverflowDropDown != null)
            {
                this.OverflowDropDown.IsDroppedDown = false;
            }
        }

        internal string KeyTipText
        {
            get
            {
                return this.keyTipText;
            }
            set
            {
                // Key tips are stored in upper case using the current culture, and null becomes
                // empty.
                this.keyTipText = (value != null) ? value.ToUpper(CultureInfo.CurrentCulture) : string.Empty;
            }
        }

        internal IconElementWithStates TabIcon
        {
            get
            {
                return this.tabIcon;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public TextElement TextElement
        {
            get
            {
                return this.label;
            }
        }

        internal List<XRibbonGroup> Groups
        {
            get
            {
                return this.groups;
            }
        }

        internal List<XRibbonGroupButton> GroupButtons
        {
            get
            {
                return this.groupButtons;
            }
        }

        internal IconSet Icons
        {
            get
            {
                return this.icons;
            }
        }

        private void OnIconsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RefreshRibbon();
        }

        internal global::ContainerStateData ContainerState
        {
            get
            {
                return this.groupContainer.DropDownHost;
            }
        }

        public IRibbonItem RibbonItem { get; }

        internal RibbonTab TabItem
        {
            get
            {
                return (RibbonTab) this.RibbonItem;
            }
        }

        internal bool AllowGroupDisplay
        {
            get
            {
                return this.allowGroupDisplay;
            }
            set
            {
                this.allowGroupDisplay = value;
            }
        }

        internal RibbonTabColor TabColor
        {
            get
            {
                return this.tabColor;
            }
            set
            {
                // UpdateState is skipped when the colour does not change.
                if (this.tabColor != value)
                {
                    this.tabColor = value;
                    MellaRa owner = (MellaRa) this.RibbonItem.RibbonControl;
                    if (owner != null)
                    {
                        owner.UpdateState(false);
                    }
                }
            }
        }

        internal string Text
        {
            get
            {
                return this.label.Text;
            }
            set
            {
                if (value == null)
                {
                    value = string.Empty;
                }
                if (this.label.Text != value)
                {
                    this.label.Text = value;
                    IRibbonControl ribbonControl = this.RibbonItem.RibbonControl;
                    // A relayout and remeasure happen only when the tab is visible and attached to
                    // a ribbon control.
                    if ((ribbonControl != null) && base.IsVisible)
                    {
                        ribbonControl.Update(false, true);
                        this.UpdateTextSize();
                    }
                }
            }
        }

        internal Element ContentArea
        {
            get
            {
                return this.ContentHost.ContentArea;
            }
        }

        internal global::IsBackstageOpen ContentHost
        {
            get
            {
                return this.contentHost;
            }
        }

        internal bool IsDesignMode()
        {
            IRibbonControl ribbonControl = this.RibbonItem.RibbonControl;
            return (ribbonControl != null) ? ribbonControl.DesignMode : false;
        }

        internal GroupsDropDown OverflowDropDown
        {
            get
            {
                return this.overflowDropDown;
            }
            private set
            {
                this.overflowDropDown = value;
            }
        }

        internal RibbonStyle ControlStyle
        {
            get
            {
                IRibbonControl ribbonControl = this.RibbonItem.RibbonControl;
                return ((ribbonControl != null) ? ribbonControl.RibbonStyle : null);
            }
        }

        internal bool AllowDropDown
        {
            get
            {
                return this.allowDropDown;
            }
            set
            {
                this.allowDropDown = value;
            }
        }

        internal int CountGroups()
        {
            return this.groupContainer.CountGroups();
        }

        internal void ClearGroupButtons()
        {
            foreach (XRibbonGroupButton button in this.GroupButtons)
            {
                ((Element) button.DropDownPane).Children.RemoveAt(0);
            }
            this.GroupButtons.Clear();
        }

        internal void DisposeOverflowDropDown()
        {
            if (this.OverflowDropDown != null)
            {
                (this.OverflowDropDown.DropDownPane as GroupsDropDownPane).GroupPanel.Children.Clear();
                this.OverflowDropDown.Dispose();
                this.OverflowDropDown = null;
            }
        }

        internal void UpdateRibbonState()
        {
            // State updates are skipped while the item is initializing.
            if (!this.RibbonItem.Initializing)
            {
                MellaRa ribbon = (MellaRa) this.RibbonItem.RibbonControl;
                ribbon.LayoutRoot.RebuildPages();
                ribbon.LayoutRoot.UpdateContentPanels();
                ribbon.UpdateState(true, true);
            }
        }

        internal Element GetContentElement(int index)
        {
            ElementList children = this.ContentArea.Children;
            // If the content area holds the drop-down, the index refers to the drop-down pane's
            // children. This relies on OverflowDropDown being set whenever a GroupsDropDown is the
            // first child.
            if ((children.Count > 0) && (children[0] is GroupsDropDown))
            {
                children = (this.OverflowDropDown.DropDownPane as GroupsDropDownPane).GroupPanel.Children;
            }
            return children[index];
        }

        internal bool HasVisibleGroups
        {
            get
            {
                return this.Groups.FirstOrDefault<XRibbonGroup>(x => x.Visible) != null;
            }
        }

        internal XRibbonGroup LastVisibleGroup
        {
            get
            {
                return this.Groups.LastOrDefault<XRibbonGroup>(x => x.Visible);
            }
        }

        internal bool IsGroupContainerVisible
        {
            get
            {
                return this.groupContainer.Visible;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void RefreshGroups()
        {
            // Rebuilds the content from scratch. Old children, the drop-down and the group buttons
            // are removed before the groups are added again. IsRebuildingGroups stays true for the whole rebuild.
            this.groupContainer.Reset();
            MellaRa ribbon = (MellaRa) this.RibbonItem.RibbonControl;
            ribbon.IsRebuildingGroups = true;
            this.ContentArea.Children.Clear();
            this.DisposeOverflowDropDown();
            this.ClearGroupButtons();
            ElementList children = this.ContentArea.Children;
            global::RibbonLayout layout = ribbon.LayoutRoot;
            List<XRibbonGroup> hiddenGroups = new List<XRibbonGroup>();
            // In hidden layout, a fresh drop-down becomes the only direct child, and all groups
            // are added to its pane instead.
            if (layout.IsHidden)
            {
                this.OverflowDropDown = new GroupsDropDown(this.RibbonItem);
                children.Add(this.OverflowDropDown);
                children = (this.OverflowDropDown.DropDownPane as GroupsDropDownPane).GroupPanel.Children;
            }
            for (int i = 0; i < this.Groups.Count; i++)
            {
                XRibbonGroup group = this.Groups[i];
                // Auto-sized groups get their overflow elements back before they are re-added.
                if (group.Sizing == GroupSizing.Auto)
                {
                    group.RestoreOverflowElements();
                }
                // Collapsed groups are represented by a group button. The button is created once
                // and reused on later refreshes.
                if (group.Sizing != GroupSizing.Collapsed)
                {
                    children.Add(group);
                    if (!group.Visible && group.RibbonItem.Visible)
                    {
                        hiddenGroups.Add(group);
                    }
                }
                else
                {
                    XRibbonGroupButton groupButton = group.GroupButton;
                    if (groupButton == null)
                    {
                        groupButton = new XRibbonGroupButton(this.RibbonItem);
                        group.GroupButton = groupButton;
                    }
                    groupButton.Group = group;
                    this.GroupButtons.Add(groupButton);
                    children.Add(groupButton);
                }
            }
            // The group container is added after all groups, and only in simplified view when it
            // is visible.
            if (layout.IsSimplifiedView)
            {
                this.groupContainer.Fill(this.Groups);
                if (this.groupContainer.Visible)
                {
                    children.Add(this.groupContainer);
                }
            }
            // Styles are applied to the list that actually received the groups, which is the
            // drop-down pane's list when a drop-down exists.
            this.ApplyStyles(layout.RibbonStyleSet, children);
            ribbon.IsRebuildingGroups = false;
        }

        internal void SetToolTip(string text)
        {
            // An explicit tooltip stops ApplyTextPadding from overwriting or clearing it.
            this.autoToolTip = false;
            if (text == null)
            {
                text = string.Empty;
            }
            this.ToolTipText = text;
        }

        internal void ApplyIconStyle(RibbonStyle style, StyleImagePalette palette = StyleImagePalette.RibbonItem)
        {
            Color transparent = Color.Transparent;
            this.TabIcon.Style.ForeColor = transparent;
            if (style != null)
            {
                transparent = style.GetColor(palette);
            }
            // An alpha of zero means the palette gave no usable colour, so the icon keeps a
            // transparent fore colour.
            if (transparent.A != 0)
            {
                this.TabIcon.Style.ForeColor = transparent;
            }
            this.TabIcon.ShowAsMonochrome = ShowAsMonochrome.Always;
            this.TabIcon.SetIconSet(IconVisualState.Normal, this.Icons);
            // The icon is shown only when a non-default image was resolved from Icons.
            this.TabIcon.Visible = !this.TabIcon.IsDefaultImage;
        }

        internal void ApplyPadding(int width)
        {
            Style style = base.Style;
            if (style != null)
            {
                // Width is clamped to at least twice the scaled value of 4 logical units. At 100%
                // scaling that means 8 device pixels.
                if (width < (this.RibbonItem.LogicalToDeviceUnits(4) * 2))
                {
                    width = this.RibbonItem.LogicalToDeviceUnits(4) * 2;
                }
                // The padding is split between left and right, with the odd pixel going to the
                // right. For example, width 9 gives left 4 and right 5, and width 8 gives 4 and 4.
                Thickness thickness = new Thickness(width >> 1, 2, width - (width >> 1), 2);
                style.Padding = thickness;
                // These state styles are set only when the style has no owner, as in a fresh
                // clone. Styles that do have an owner keep their state paddings as they are.
                if (style.Owner == null)
                {
                    style.Hot.Padding = thickness;
                    style.Pressed.Padding = thickness;
                    style.HotPressed.Padding = thickness;
                }
            }
        }

        internal void ApplyTextPadding(int padding, bool iconOnly)
        {
            // The label is shown when there is text and either the tab is not icon-only or there
            // is no icon to show instead.
            bool flag = (this.label.Text.Length > 0) && (!iconOnly || this.TabIcon.IsDefaultImage);
            this.label.Visible = flag;
            // When the text is hidden, it becomes the tooltip, unless a tooltip was set explicitly
            // or design mode is on. autoToolTip marks the tooltip as generated, so it is cleared
            // again once the label reappears.
            if ((!flag && (this.label.Text.Length > 0)) && ((this.autoToolTip || (this.ToolTipText.Length == 0)) && !this.IsDesignMode()))
            {
                this.ToolTipText = this.label.Text;
                this.autoToolTip = true;
            }
            else if (this.autoToolTip)
            {
                this.autoToolTip = false;
                this.ToolTipText = string.Empty;
            }
            Style style = base.Style;
            if (style != null)
            {
                // A tab showing text uses the given horizontal padding. An icon-only tab uses a
                // fixed 6 by 2 logical padding.
                Thickness thickness = flag ? new Thickness(padding, this.RibbonItem.LogicalToDeviceUnits(2)) : this.RibbonItem.LogicalToDeviceThickness(new Thickness(6, 2));
                style.Padding = thickness;
                if (style.Owner == null)
                {
                    style.Hot.Padding = thickness;
                    style.Pressed.Padding = thickness;
                    style.HotPressed.Padding = thickness;
                }
            }
        }

        protected override bool UpdateStyle(DynamicStyle ds, Element te)
        {
            XStyleSet owner = (XStyleSet) ds.Owner;
            RibbonStyle am = owner.RibbonStyle;
            StyleColorSet colorSet = am.ColorSet;
            global::RibbonTabGroupPanel parent = base.Parent as global::RibbonTabGroupPanel;
            switch (ds.Name)
            {
                case "Tab":
                    if (base.CheckState == CheckState.Checked)
                    {
                        // Only the bottom border is drawn. Its thickness comes from the theme and
                        // is scaled to device units.
                        ds.Border = this.RibbonItem.LogicalToDeviceUnits(0, 0, 0, am.ConstSet[StyleConst.TabLineHeight]);
                        // Tabs outside a contextual group panel use the caption border colour.
                        // Tabs inside one use the line colour of that group's tab colour.
                        if (parent == null)
                        {
                            ds.BorderBrush = colorSet.GetBrush(StyleColor.TabCaptionBorder);
                        }
                        else
                        {
                            switch (parent.ContextualGroup.TabColor)
                            {
                                case RibbonTabColor.Blue:
                                    ds.BorderBrush = colorSet.GetBrush(StyleColor.TabGroupLine_Blue);
                                    break;

                                case RibbonTabColor.Green:
                                    ds.BorderBrush = colorSet.GetBrush(StyleColor.TabGroupLine_Green);
                                    break;

                                case RibbonTabColor.Cyan:
                                    ds.BorderBrush = colorSet.GetBrush(StyleColor.TabGroupLine_Cyan);
                                    break;

                                case RibbonTabColor.Red:
                                    ds.BorderBrush = colorSet.GetBrush(StyleColor.TabGroupLine_Red);
                                    break;

                                case RibbonTabColor.Orange:
                                    ds.BorderBrush = colorSet.GetBrush(StyleColor.TabGroupLine_Orange);
                                    break;

                                case RibbonTabColor.Violet:
                                    ds.BorderBrush = colorSet.GetBrush(StyleColor.TabGroupLine_Violet);
                                    break;

                                case RibbonTabColor.Yellow:
                                    ds.BorderBrush = colorSet.GetBrush(StyleColor.TabGroupLine_Yellow);
                                    break;
                            }
                        }
                    }
                    else if (base.IsHot)
                    {
                        ds.Border = this.RibbonItem.LogicalToDeviceUnits(0, 0, 0, am.ConstSet[StyleConst.TabLineHotHeight]);
                        ds.BorderBrush = colorSet.GetBrush(StyleColor.TabCaptionHotBorder);
                    }
                    StyleColor backColor = base.IsHot ? StyleColor.HotTabBack : StyleColor.TabBack;
                    // Color.Empty means the theme defines no tab background, so the existing back
                    // brush is kept.
                    if (colorSet[backColor] != Color.Empty)
                    {
                        ds.BackBrushProvider = colorSet.CreateProvider(backColor);
                    }
                    return true;

                case "TabText":
                {
                    StyleColor color;
                    // A disabled element or disabled tab item always gets the disabled text colour
                    // and keeps its current font.
                    if (!(this.IsEnabled && this.TabItem.Enabled))
                    {
                        ds.ForeColor = colorSet[StyleColor.DisabledTabText];
                        return true;
                    }
                    if (parent != null)
                    {
                        switch (parent.ContextualGroup.TabColor)
                        {
                            case RibbonTabColor.Blue:
                                if (!base.IsHot)
                                {
                                    color = StyleColor.BlueTabText;
                                }
                                else
                                {
                                    color = StyleColor.BlueHotTabText;
                                }
                                ds.ForeColor = colorSet[color];
                                break;

                            case RibbonTabColor.Green:
                                if (!base.IsHot)
                                {
                                    color = StyleColor.GreenTabText;
                                }
                                else
                                {
                                    color = StyleColor.GreenHotTabText;
                                }
                                ds.ForeColor = colorSet[color];
                                break;

                            case RibbonTabColor.Cyan:
                                if (!base.IsHot)
                                {
                                    color = StyleColor.CyanTabText;
                                }
                                else
                                {
                                    color = StyleColor.CyanHotTabText;
                                }
                                ds.ForeColor = colorSet[color];
                                break;

                            case RibbonTabColor.Orange:
                                if (!base.IsHot)
                                {
                                    color = StyleColor.OrangeTabText;
                                }
                                else
                                {
                                    color = StyleColor.OrangeHotTabText;
                                }
                                ds.ForeColor = colorSet[color];
                                break;

                            case RibbonTabColor.Red:
                                if (!base.IsHot)
                                {
                                    color = StyleColor.RedTabText;
                                }
                                else
                                {
                                    color = StyleColor.RedHotTabText;
                                }
                                ds.ForeColor = colorSet[color];
                                break;

                            case RibbonTabColor.Violet:
                                if (!base.IsHot)
                                {
                                    color = StyleColor.VioletTabText;
                                }
                                else
                                {
                                    color = StyleColor.VioletHotTabText;
                                }
                                ds.ForeColor = colorSet[color];
                                break;

                            case RibbonTabColor.Yellow:
                                if (!base.IsHot)
                                {
                                    color = StyleColor.YellowTabText;
                                }
                                else
                                {
                                    color = StyleColor.YellowHotTabText;
                                }
                                ds.ForeColor = colorSet[color];
                                break;
                        }
                    }
                    else
                    {
                        bool flag = base.CheckState == CheckState.Checked;
                        if (!flag)
                        {
                            if (base.IsHot)
                            {
                                Color color2 = colorSet[StyleColor.HotTabText];
                                if (color2 != Color.Empty)
                                {
                                    ds.ForeColor = color2;
                                }
                                else
                                {
                                    // If the theme has no hot text colour, a hot unselected tab
                                    // falls back to the down-tab colour, because IsHot is true
                                    // here.
                                    flag = true;
                                }
                            }
                            else
                            {
                                ds.ForeColor = colorSet[StyleColor.TabText];
                            }
                        }
                        if (flag)
                        {
                            ds.ForeColor = colorSet[base.IsHot ? StyleColor.DownTabText : StyleColor.TabSelectedText];
                        }
                    }
                    // The font follows the state: selected first, then hot, then normal.
                    // UpdateTextSize measures these same three styles.
                    if (base.CheckState == CheckState.Checked)
                    {
                        te.Style.Font = owner[XRibbonStyles.TabSelectedText].Font;
                    }
                    else if (base.IsHot)
                    {
                        te.Style.Font = owner[XRibbonStyles.TabHotText].Font;
                    }
                    else
                    {
                        te.Style.Font = owner[XRibbonStyles.TabText].Font;
                    }
                    return true;
                }
                case "TabImage":
                    ds.ForeColor = colorSet[StyleColor.Text];
                    return true;

                default:
                    return false;
            }
        }

        private void UpdateTextSize()
        {
            XStyleSet styleSet = ((MellaRa) this.RibbonItem.RibbonControl).LayoutRoot.RibbonStyleSet;
            Style style = styleSet[XRibbonStyles.TabText];
            Size proposedSize = TextRenderer.MeasureText(this.Text, style.Font);
            Style style2 = styleSet[XRibbonStyles.TabHotText];
            Size size2 = TextRenderer.MeasureText(this.Text, style2.Font);
            Style style3 = styleSet[XRibbonStyles.TabSelectedText];
            Size size3 = TextRenderer.MeasureText(this.Text, style3.Font);
            // The label is sized for whichever of the normal, hot and selected fonts measures
            // larger, so the tab does not resize when its state switches the font. A candidate
            // wins if it is larger in either dimension.
            if ((size2.Width > proposedSize.Width) || (size2.Height > proposedSize.Height))
            {
                style = style2;
                proposedSize = size2;
            }
            if ((size3.Width > proposedSize.Width) || (size3.Height > proposedSize.Height))
            {
                style = style3;
                proposedSize = size3;
            }
            // The chosen style's insets are added around the measured text.
            proposedSize = style.Inflate(proposedSize);
            this.label.Width = proposedSize.Width;
            this.label.Height = proposedSize.Height;
        }

        internal void ApplyStyles(XStyleSet styleSet, ElementList elements)
        {
            this.ApplyIconStyle(styleSet.RibbonStyle, StyleImagePalette.RibbonItem);
            this.Height = this.RibbonItem.LogicalToDeviceUnits(styleSet.RibbonStyle.ConstSet[StyleConst.TabAreaHeight]);
            base.Style = styleSet[XRibbonStyles.Tab].Clone();
            MellaRa ribbon = (MellaRa) this.RibbonItem.RibbonControl;
            if (base.Parent is global::RibbonTabHost)
            {
                this.ApplyTextPadding(ribbon.TabTextPadding, ribbon.TabIconsOnly);
            }
            this.TabIcon.Style = styleSet[XRibbonStyles.TabImage];
            this.TabIcon.Size = this.TabIcon.Style.Inflate(this.RibbonItem.LogicalToDeviceUnits(RibbonConst.Ribbon_SmallImageSize));
            this.TabIcon.SetIconSize(this.TabIcon.Size);
            this.label.Height = -1;
            this.label.Style = styleSet[XRibbonStyles.TabText].Clone();
            this.UpdateTextSize();
            this.ContentArea.Style = styleSet[XRibbonStyles.TabContentArea];
            // The content host is styled only while it is visible.
            if (this.ContentHost.Visible)
            {
                this.ContentHost.ApplyStyle(styleSet);
            }
            // Groups are styled only for the selected tab.
            if (base.Checked)
            {
                // With a null list and no drop-down, the content area children are styled. With a
                // drop-down and a null list, no groups are styled here.
                if ((elements == null) && (this.OverflowDropDown == null))
                {
                    elements = this.ContentArea.Children;
                }
                if (elements != null)
                {
                    foreach (Element element in elements)
                    {
                        XRibbonGroup group = element as XRibbonGroup;
                        if (group != null)
                        {
                            group.ApplyStyles(styleSet);
                        }
                        else
                        {
                            XRibbonGroupButton button = element as XRibbonGroupButton;
                            if (button != null)
                            {
                                button.ApplyStyle2(styleSet);
                            }
                            else
                            {
                                global::GroupContainer container = element as global::GroupContainer;
                                if (container != null)
                                {
                                    container.ApplyStyle2(styleSet);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void RefreshRibbon()
        {
            IRibbonControl ribbonControl = this.RibbonItem.RibbonControl;
            if (ribbonControl != null)
            {
                // A visible tab requests the fuller update, while a hidden tab requests the
                // single-argument update.
                if (base.IsVisible)
                {
                    ribbonControl.Update(true, true);
                }
                else
                {
                    ribbonControl.Update(true);
                }
            }
        }

        internal void ClickFromRibbon()
        {
            this.OnClick();
        }

        protected override void OnClick()
        {
            // Clicking a tab that is already selected does nothing.
            if (!base.Checked)
            {
                base.OnClick();
                MellaRa ribbon = (MellaRa) this.RibbonItem.RibbonControl;
                // While the ribbon is initializing, only the check state changes. Designer
                // selection, popup closing and layout are skipped.
                if (!((IRibbonItem) ribbon).Initializing)
                {
                    IRibbonClientDesigner clientDesigner = ((IRibbonControl) ribbon).ClientDesigner;
                    if (clientDesigner != null)
                    {
                        clientDesigner.SelectComponent((Component) this.RibbonItem);
                    }
                    ribbon.CloseAllPopups();
                    ribbon.bf();
                    this.SyncCheckedState();
                    // Checked is tested again because base.OnClick or the closed popups may have
                    // left the tab unselected.
                    if (base.Checked)
                    {
                        // A minimized ribbon drops down the groups when a tab is picked, unless
                        // AllowDropDown is off.
                        if ((this.OverflowDropDown != null) && this.AllowDropDown)
                        {
                            this.OverflowDropDown.IsDroppedDown = true;
                        }
                        this.ContentArea.SetDirty();
                        // KeepMinimized mirrors the minimized state only for the duration of i(). The finally
                        // block resets it even if i() throws.
                        ribbon.KeepMinimized = ribbon.Minimized;
                        try
                        {
                            ribbon.i();
                        }
                        finally
                        {
                            ribbon.KeepMinimized = false;
                        }
                        ribbon.v_ = null;
                    }
                }
            }
        }

        public override void OnDoubleClick(EventArgs e)
        {
            // A double click acts only when the preceding mouse down was a left click on a hot
            // tab.
            if (this.clickedOnMouseDown)
            {
                RibbonTab tab = this.TabItem;
                if (!tab.bo_)
                {
                    tab.f();
                    if (tab.Ribbon.AllowMinimize)
                    {
                        // The drop-down is closed before ToggleMinimized runs when minimizing is allowed.
                        if (this.OverflowDropDown != null)
                        {
                            this.OverflowDropDown.IsDroppedDown = false;
                        }
                        tab.Ribbon.LayoutRoot.ToggleMinimized();
                    }
                }
            }
            base.OnDoubleClick(e);
        }

        protected override void OnCheckedChanged()
        {
            if (base.CheckState != CheckState.Checked)
            {
                base.IsPressed = false;
                this.SyncCheckedState();
            }
            else
            {
                // Selecting a tab unchecks every other tab, both regular and contextual, so at
                // most one tab is checked across the ribbon.
                base.IsPressed = true;
                MellaRa ribbon = (MellaRa) this.RibbonItem.RibbonControl;
                if (ribbon != null)
                {
                    foreach (RibbonTab tab in ribbon.Tabs)
                    {
                        tab.XRibbonTab.Checked = tab.XRibbonTab == this;
                    }
                    foreach (RibbonContextualTabGroup tabGroup in ribbon.ContextualTabGroups)
                    {
                        foreach (RibbonTab tab2 in tabGroup.Tabs)
                        {
                            tab2.XRibbonTab.Checked = tab2.XRibbonTab == this;
                        }
                    }
                }
                // If focus is in a TextBox tagged with an Element, focus is moved away: the
                // previous focus is restored, or the ribbon control is focused if that fails.
                IntPtr focus = C1.Util.Win.Win32.GetFocus();
                if (focus != IntPtr.Zero)
                {
                    TextBox box = Control.FromHandle(focus) as TextBox;
                    if ((box != null) && (box.Tag is Element))
                    {
                        IRibbonControl ribbonControl = this.RibbonItem.RibbonControl;
                        if ((ribbonControl != null) && !global::UiHelpers.RestorePreviousFocus(ribbonControl))
                        {
                            ((Control) ribbonControl).Focus();
                        }
                    }
                }
                // The ribbon state is refreshed only for the newly checked tab. The unchecked tabs
                // only sync their item state.
                this.UpdateRibbonState();
            }
        }

        public override Element HitTest(Point pt)
        {
            // In design mode, the hit area excludes the style margins. A point in the margin hits
            // nothing.
            if (!this.IsDesignMode())
            {
                return base.HitTest(pt);
            }
            if (!base.Visible || !this.Bounds.Contains(pt))
            {
                return null;
            }
            Rectangle rect = this.RenderStyle.MarginsRtl.Deflate(this.Bounds);
            return (rect.Contains(pt) ? this : null);
        }

        protected override void OnStateChanged(ElementFlags oldFlags)
        {
            base.OnStateChanged(oldFlags);
            // The XOR is true only when the hot flag actually changed, so the sync runs once per
            // transition.
            if (base.IsHot ^ ((oldFlags & ElementFlags.Hot) == ElementFlags.Hot))
            {
                this.SyncHotState();
            }
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // The flag is reset on every press, so a double click counts only after a left press
            // on a hot tab.
            this.clickedOnMouseDown = false;
            if (base.IsHot)
            {
                base.OnMouseDown(e);
                if (e.Button == MouseButtons.Left)
                {
                    this.clickedOnMouseDown = true;
                    this.trackingMouse = true;
                    // Left-button selection happens on mouse down, not on mouse up.
                    this.OnClick();
                }
                else if (e.Button == MouseButtons.Right)
                {
                    MellaRa ribbon = this.RibbonItem.RibbonControl as MellaRa;
                    if (ribbon != null)
                    {
                        ribbon.LayoutRoot.MinimizedDropDown.OnRightMouseDown(e);
                    }
                }
            }
        }

        public override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.trackingMouse)
            {
                // While the left button is held, the hot state follows whether the cursor is still
                // over the tab.
                base.IsHot = RibbonUtil.IsCursorOverElement(this);
            }
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            if (base.IsHot)
            {
                if (e.Button == MouseButtons.Right)
                {
                    MellaRa ribbon = this.RibbonItem.RibbonControl as MellaRa;
                    if (ribbon != null)
                    {
                        ribbon.LayoutRoot.MinimizedDropDown.OnRightMouseUp(e);
                    }
                }
            }
            else if (!this.IsDesignMode())
            {
                // Outside design mode, a release over a tab that is not hot marks it hot. In
                // design mode, a left release performs the click instead.
                base.IsHot = true;
            }
            else if (e.Button == MouseButtons.Left)
            {
                this.OnClick();
            }
            if (e.Button == MouseButtons.Left)
            {
                this.trackingMouse = false;
            }
        }

        public override void OnMouseLostCapture(MouseEventArgs e)
        {
            this.trackingMouse = false;
        }

        protected override GraphicsPath GetBorderPath(Style style, Rectangle bounds, Thickness broder)
        {
            // When the tab is exactly one of hot or pressed, the border is narrowed and centred
            // around the text and icon. For example, bounds width 100, label 60 and icon 16 give
            // 24 to remove: the border shifts 12 to the right and becomes 76 wide.
            if ((base.IsHot && !base.IsPressed) || (!base.IsHot && base.IsPressed))
            {
                int num = bounds.Width - this.label.Width;
                num -= this.Icons.Any<C1Icon>() ? this.TabIcon.Width : 0;
                if (num > 0)
                {
                    bounds.Location = new Point(bounds.Location.X + (num / 2), bounds.Location.Y);
                    bounds.Width -= num;
                }
            }
            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(bounds);
            bounds = broder.Deflate(bounds);
            // The inner rectangle forms a frame with the outer one, and it is skipped when the
            // border leaves no interior.
            if ((bounds.Width > 0) && (bounds.Height > 0))
            {
                path.AddRectangle(bounds);
            }
            return path;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never)]
        public override string UiaName
        {
            get
            {
                // Only leading ampersands are removed. Ampersands later in the text remain.
                return this.Text.TrimStart(new char[] { '&' });
            }
        }

        internal void SyncCheckedState()
        {
            RibbonTab item = this.RibbonItem as RibbonTab;
            if (item != null)
            {
                if (base.Checked)
                {
                    item.d();
                }
                else
                {
                    item.e();
                }
            }
        }

        internal void SyncHotState()
        {
            RibbonTab item = this.RibbonItem as RibbonTab;
            if (item != null)
            {
                if (base.IsHot)
                {
                    item.OnMouseEnter();
                }
                else
                {
                    item.OnMouseLeave();
                }
            }
        }
    }
}
