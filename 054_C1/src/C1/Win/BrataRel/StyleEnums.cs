namespace C1.Win.BrataRel
{
    /// <summary>
    /// The theme constants of an input style (sizes and paddings in pixels), kept in a StyleConstSet. The names
    /// are the keys of the set, so members are only appended.
    /// </summary>
    public enum StyleConst
    {
        ItemPadding,
        DropDownCorners,
        CheckBoxSize,
        RadioBoxSize,
        RadioMarkSize,
        GripPanelHeight,
        MenuSeparatorLeftPadding,
        NavigatorSeparatorWidth,
        ProgressBarPadding,
        StackScrollButtonHeight,
        TooltipGradient,
        TrackBarThumbHeight,
        TrackBarThumbWidth,
        TrackBarTickHeight,
        TrackBarTickWidth,
    }

    /// <summary>
    /// The theme switches of an input style, kept in a StyleFlagSet.
    /// </summary>
    public enum StyleFlag
    {
        ElementRoundedCorners,
        FocusedBorder,
        TextBoxUnderLine,
        TextFontPadding,
        HeaderTextFontPadding,
        MenuHeaderFontPadding,
        TooltipBorder,
        TooltipRoundedCorners,
        TooltipShadow,
        TooltipUseFading,
    }

    /// <summary>
    /// The fonts of an input style, each a change of the panel font kept in a StyleFontSet.
    /// </summary>
    public enum StyleFont
    {
        Text,
        HeaderText,
        MenuHeader,
        Tooltip,
    }

    /// <summary>
    /// The glyph images of an input style, kept in a StyleGlyphSet. None is zero and means no glyph.
    /// </summary>
    public enum StyleGlyph
    {
        None,
        ArrowDown,
        ArrowLeft,
        ArrowRight,
        ArrowUp,
        SmallArrowDown,
        SmallArrowUp,
        CalendarDropDown,
        CheckMark,
        IndeterminateMark,
        MenuCheckMark,
        CollapseGroup,
        ExpandGroup,
        Collapsed,
        Expanded,
        MinusButton,
        PlusButton,
        NextMonthArrow,
        PrevMonthArrow,
        NextYearArrow,
        PrevYearArrow,
        PopupResizeGripper,
        SubmenuArrow,
    }

    /// <summary>
    /// The predefined looks of the panel; Custom means a theme or style set by the user.
    /// </summary>
    public enum VisualStyle
    {
        Custom,
        System,
        Office2007Blue,
        Office2007Black,
        Office2007Silver,
        Office2010Blue,
        Office2010Black,
        Office2010Silver,
        Windows7,
    }

    /// <summary>
    /// The accent colour of a theme palette.
    /// </summary>
    public enum ThemeColor
    {
        Blue,
        Azure,
        Teal,
        Green,
        Orange,
        Red,
        Orchid,
        Violet,
    }

    /// <summary>
    /// The background lightness of a theme palette.
    /// </summary>
    public enum ThemeLightness
    {
        White,
        LightGray,
        Black,
    }

    /// <summary>
    /// Style slots of the core elements in InputPanelStyles; each name is the name of its style.
    /// </summary>
    internal enum XCoreStyles
    {
        SpreadContents,
        DropDownItem,
        MiddleAlignedContents,
        TopAlignedContents,
        ImageCell,
        ImageElement,
        ImageElementFlip,
        OuterText,
        NormalText,
        MenuText,
        HeaderText,
        MenuHeaderText,
        TextCell,
        BoxElement,
        BoxText,
        ButtonNormalImage,
        ButtonHotImage,
        DropDownArrow,
    }

    /// <summary>
    /// Style slots of the component elements in InputPanelStyles; each name is the name of its style.
    /// </summary>
    internal enum XElementStyles
    {
        InputPanel,
        InnerPanel,
        InputImage,
        ImageElement,
        InputSeparator,
        ButtonInner,
        CheckImage,
        CheckRadio,
        CheckRadioLeft,
        CheckRadioRight,
        CheckRadioTop,
        RadioButtonImage,
        RadioInnerImage,
        OptionElement,
        OptionText,
        TextBoxElement,
        ComboTextBox,
        ComboDropDown,
        DatePickerDropDown,
        UpDownElement,
        UpDownTextBox,
        SpinPanel,
        SpinUpButton,
        SpinDownButton,
        SpinUpArrow,
        SpinDownArrow,
        SplitOuter,
        SplitButton,
        SplitDropDown,
        GroupHeaderOuter,
        GroupHeaderInner,
        HeaderTextCell,
        CollapsingCell,
        CollapsingGlyph,
        MenuDockPanel,
        MenuImageCell,
        MenuTextCell,
        MenuDropDownCell,
        NavigatorButton,
        ProgressBarOuter,
        ProgressBarInner,
        ProgressBarProgress,
        TrackBarHorizontal,
        TrackBarVertical,
        TrackBarDockHorizontal,
        TrackBarDockVertical,
        TrackBarSliderHorizontal,
        TrackBarSliderVertical,
        TrackBarThumb,
        TrackBarButton,
    }

    /// <summary>
    /// Style slots of the drop-down panels and their scroll bars in InputPanelStyles.
    /// </summary>
    internal enum XDropDownStyles
    {
        Panel,
        MainPanel,
        ComboMainPanel,
        ComboGripPanel,
        ComboGripTopPanel,
        ComboGripHandle,
        VScrollBar,
        VScrollBarButton,
        VScrollArrow,
        VScrollBarPage,
        VScrollBarThumb,
        HScrollBar,
        HScrollBarButton,
        HScrollArrow,
        HScrollBarPage,
        HScrollBarThumb,
    }

    /// <summary>
    /// Style slots of the drop-down calendar in InputPanelStyles.
    /// </summary>
    internal enum XCalendarStyles
    {
        Header,
        HeaderText,
        PrevButton,
        NextButton,
        PrevNextArrow,
        DayHeader,
        PaneGrid,
        Day,
        DayTrail,
        DayToday,
        DayCell,
        DayCellFocused,
        BottomCell,
        TodayDemo,
        TodayDemoText,
    }

    /// <summary>
    /// Style slots of the drop-down menus in InputPanelStyles.
    /// </summary>
    internal enum XMenuStyles
    {
        MenuItem,
        MenuImageCell,
        MenuToggleImageCell,
        MenuLabelCell,
        SubmenuArrowCell,
        SubmenuArrowElement,
        MenuSplit,
        MenuSplitButton,
        MenuSplitDropDown,
        ItemSeparator,
        GroupHeader,
        GroupHeaderOuter,
        GroupHeaderInner,
        HeaderTextCell,
        ScrollableStack,
        StackScrollButton,
        StackScrollArrowVPrev,
        StackScrollArrowVNext,
    }

    /// <summary>
    /// Style slots of the track bar.
    /// </summary>
    internal enum TrackBarStyles
    {
        HorizontalDockPanel,
        HorizontalBar,
        HorizontalSlider,
        HorizontalThumb,
        VerticalDockPanel,
        VerticalBar,
        VerticalSlider,
        VerticalThumb,
        MinusButton,
        PlusButton,
    }

    internal enum SubMenuArrowState
    {
        Normal,
        Disabled,
    }

    internal enum TextAreaState
    {
        Normal,
        Active,
        Disabled,
    }

    internal enum ToggleButtonState
    {
        Normal,
        Hot,
        Pressed,
        Disabled,
    }

    /// <summary>
    /// A tool bar button's look by its place in the bar (single, first, middle, last) and its state.
    /// </summary>
    internal enum ToolBarButtonState
    {
        SingleNormal,
        SingleHot,
        SinglePressed,
        SingleDisabled,
        FirstNormal,
        FirstHot,
        FirstPressed,
        FirstDisabled,
        MiddleNormal,
        MiddleHot,
        MiddlePressed,
        MiddleDisabled,
        LastNormal,
        LastHot,
        LastPressed,
        LastDisabled,
    }
}
