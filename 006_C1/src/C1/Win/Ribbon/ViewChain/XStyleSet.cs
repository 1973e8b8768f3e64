using System;
using System.Collections.Generic;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The element styles of one ribbon, one per style slot, each owned by the set so that an
    /// element's painter can get back to the ribbon's <see cref="RibbonStyle"/> through
    /// <c>((XStyleSet)style.Owner).RibbonStyle</c>. A slot's style is made on first use and
    /// dropped by <see cref="Reset"/> when the ribbon's style changes.
    /// </summary>
    internal class XStyleSet
    {
        private readonly MellaRa _ribbon;
        private readonly Dictionary<Enum, Style> _styles = new Dictionary<Enum, Style>();

        internal XStyleSet(MellaRa ribbon)
        {
            _ribbon = ribbon;
        }

        /// <summary>
        /// Gets the settings of the ribbon the styles are made for.
        /// </summary>
        internal RibbonStyle RibbonStyle
        {
            get { return _ribbon.RibbonStyle; }
        }

        /// <summary>
        /// Gets the style of a slot (a value of one of the X...Styles enumerations).
        /// </summary>
        internal Style this[Enum slot]
        {
            get
            {
                Style style;
                if (!_styles.TryGetValue(slot, out style))
                {
                    style = new Style(this);
                    style.Name = slot.ToString();
                    _styles[slot] = style;
                }
                return style;
            }
        }

        /// <summary>Gets the height of a line of a group's label text.</summary>
        internal int GroupLabelHeight
        {
            get { return (this[XGroupStyles.GroupLabelText].Font ?? System.Windows.Forms.Control.DefaultFont).Height; }
        }

        /// <summary>
        /// Drops the styles made so far; the next look-up makes them again from the current settings.
        /// </summary>
        internal void Reset()
        {
            _styles.Clear();
        }
    }

    // The style slots, by the part of the ribbon they style.

    internal enum XGroupStyles
    {
        CenterGroupPane,
        GroupCaptionArea,
        GroupContentArea,
        GroupLabelArea,
        GroupLabelText,
        GroupSeparator,
        LauncherInner,
        TrimmedLabelArea,
    }

    internal enum XRibbonStyles
    {
        ConfigToolBar,
        ContextTabGroup,
        GroupPopup,
        Ribbon,
        RibbonBottomArea,
        RibbonHeaderArea,
        Tab,
        TabArrow,
        TabArrowButton,
        TabArrowPanel,
        TabContentArea,
        TabContentBackgroundArea,
        TabGroupText,
        TabHotText,
        TabImage,
        TabPagesArea,
        TabPopup,
        TabScrollableArea,
        TabSelectedText,
        TabText,
        TopToolBar,
    }

    internal enum XQatStyles
    {
        QatButtonForInnerItem,
        QatButtonForQatRoot,
        QatButtonImage,
        QatButtonImageFlip,
        QatDropDownRowPanel,
        QatOuter,
        QatRowPanel,
        QatText,
        ShevronPane,
        ShevronScrollableStack,
        TopQatArea,
    }

    internal enum XCommonStyles
    {
        ButtonForMenuInnerItem,
        ButtonForMenuItem,
        ButtonForStatusBar,
        ButtonForStatusBarInner,
        ButtonImage,
        ButtonImageFlip,
        CenteredText,
        ConfigText,
        DropDownArrow,
        DropDownToggleGroup,
        InnerButtonImage,
        InnerButtonImageFlip,
        NormalText,
        OuterButtonImage,
        OuterButtonImageFlip,
        OuterText,
        OuterTextWithHotKey,
        SpreadContents,
        ToolBar,
    }

    internal enum XComboEditStyles
    {
        BoxText,
        CalendarDropDown,
        ComboDropDown,
        ComboEdit,
        ComboPanel,
        ComboTextPanel,
        MenuComboBox,
        MorePaneComboBox,
        SpinDownArrow,
        SpinDownButton,
        SpinPanel,
        SpinUpArrow,
        SpinUpButton,
        UpDownOuterPanel,
        UpDownTextPanel,
    }

    internal enum XAppMenuStyles
    {
        AppButton,
        AppButtonHotText,
        AppButtonImage,
        AppButtonText,
        AppMenuArea,
    }

    internal enum XFormAreaStyles
    {
        FormIcon,
        FormIconArea,
        WindowButton,
        WindowButtonArea,
    }

    internal enum XMenuStyles
    {
        LabelText,
        MenuImageCell,
        MenuItem,
        MenuLabelCell,
        MenuToggleImageCell,
        ScrollableStack,
        StackScrollArrowHNext,
        StackScrollArrowHPrev,
        StackScrollArrowVNext,
        StackScrollArrowVPrev,
        StackScrollButton,
        SubmenuArrowCell,
    }

    internal enum XDropDownStyles
    {
        ComboGripHandle,
        ComboGripPanel,
        ComboGripTopPanel,
        Panel,
        PanelSeparator,
        ScrollArrow,
        ScrollBar,
        ScrollBarButtonDown,
        ScrollBarButtonUp,
        ScrollBarPage,
        ScrollBarThumb,
    }

    internal enum XGalleryStyles
    {
        GripHandle,
        GripPanel,
        ItemInner,
        ItemOuter,
        TopGripPanel,
    }

    internal enum XCalendarStyles
    {
        BottomCell,
        Day,
        DayCell,
        DayCellFocused,
        DayHeader,
        DayToday,
        DayTrail,
        Header,
        HeaderText,
        NextButton,
        PaneGrid,
        PrevButton,
        PrevNextArrow,
        TodayDemo,
        TodayDemoText,
    }

    internal enum XElementStyles
    {
        TrackBarButton,
        TrackBarInner,
        TrackBarOuter,
        TrackBarSlider,
        TrackBarThumb,
    }

    internal enum XBackStageViewStyles
    {
        TabBorder,
        TabBorderPanel,
    }
}
