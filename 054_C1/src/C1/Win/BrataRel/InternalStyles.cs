/*
 * Declares internal enums that name style slots for each element family (calendar, combo box,
 * core, group, menu, navigator, scroll bar) plus a set of theme brushes. All values are implicit,
 * counting from zero in declaration order, so inserting a member shifts the value of every member
 * after it.
 */
namespace C1.Win.BrataRel
{
    /// <summary>
    /// Implicit numbering runs from Day 0 to PaneGrid 15; adding a member before PaneGrid raises
    /// its value by one.
    /// </summary>
    internal enum CalendarStyles
    {
        Day,
        DayTrail,
        DayToday,
        DayCell,
        DayCellFocused,
        DayCellSelected,
        Header,
        DayHeader,
        MonthCaption,
        PrevMonth,
        NextMonth,
        PrevYear,
        NextYear,
        BottomCell,
        TodayDemo,
        PaneGrid,
    }

    /// <summary>
    /// TextArea is 0 and Pane is 14. The Option* members and the grip members sit in separate runs,
    /// so reordering them changes their values.
    /// </summary>
    internal enum ComboBoxStyles
    {
        TextArea,
        TextCell,
        DockPanel,
        DropDownArrow,
        DropDownCell,
        DropDownEditable,
        DropDownNotEditable,
        OptionElement,
        OptionTextCell,
        OptionText,
        OptionOuter,
        GripHandle,
        GripPanel,
        GripTopPanel,
        Pane,
    }

    /// <summary>
    /// This enum holds the shared core slots; ImageCell also exists in GroupStyles and MenuStyles
    /// as a distinct member of a different type, so references must be qualified with the enum
    /// name.
    /// </summary>
    internal enum CoreStyles
    {
        ButtonImageCell,
        ButtonInner,
        ButtonTextCell,
        /// <summary>
        /// The CheckRadio base slot is followed by an image slot and three placement variants:
        /// left, right and top.
        /// </summary>
        CheckRadio,
        CheckRadioImage,
        CheckRadioLeft,
        CheckRadioRight,
        CheckRadioTop,
        DropDownDateArrow,
        DropDownDateElement,
        ImageCell,
        ImageElement,
        ImageElementFlip,
        InnerText,
        InnerPanel,
        InputImage,
        InputLabel,
        InputPanel,
        InputSeparator,
        OuterElement,
        TopAlignedElement,
        CenterAlignedElement,
        OuterText,
        ProgressBar,
        ProgressBarElement,
        ProgressBarProgress,
        SpinUpArrow,
        SpinDownArrow,
        SpinUpButton,
        SpinDownButton,
        TextBoxElement,
        /// <summary>
        /// Three up-down text box variants appear here, one of them without the up-down part,
        /// alongside the plain UpDownTextBox slot.
        /// </summary>
        UpDownTextBoxElement,
        UpDownTextBoxElementNoUpDown,
        UpDownTextBox,
    }

    /// <summary>
    /// ImageCell and TextCell here are separate from the members of the same name in CoreStyles and
    /// MenuStyles.
    /// </summary>
    internal enum GroupStyles
    {
        CollapseElement,
        CollapseCell,
        GroupHeader,
        ImageCell,
        ImageCellCollapsible,
        MenuGroupHeader,
        TextCell,
    }

    /// <summary>
    /// TextArea has separate disabled and hot brushes, while most other entries have a single
    /// brush.
    /// </summary>
    internal enum InputThemeBrush
    {
        ComboBoxOption,
        DefaultInner,
        DefaultOuter,
        Disabled,
        GroupHeader,
        MenuGroupHeader,
        InputPanel,
        InputSeparator,
        TextArea,
        TextAreaDisabled,
        TextAreaHot,
    }

    /// <summary>
    /// Menu slots cover the button itself, items, split buttons (both as a button and as an item),
    /// the drop-down pane with scrolling, and grip parts.
    /// </summary>
    internal enum MenuStyles
    {
        ImageCell,
        TextElement,
        TextCell,
        DropDownArrow,
        DropDownElement,
        DockPanel,
        ItemInner,
        ItemImageCell,
        ToggleButtonImageCell,
        ToggleButtonNoImageCell,
        ToggleButtonRtlNoImageCell,
        ItemImage,
        ItemTextCell,
        ItemArrowCell,
        ArrowElement,
        ItemSeparator,
        SplitDockPanel,
        SplitButton,
        SplitDropDown,
        SplitOuter,
        ItemSplitButton,
        ItemSplitDropDown,
        ItemSplitOuter,
        Pane,
        ScrollableStackV,
        StackScrollButton,
        StackScrollArrowVPrev,
        StackScrollArrowVNext,
        MenuGripPanel,
        MenuGripTopPanel,
        MenuGripHandle,
    }

    internal enum NavigatorStyles
    {
        Button,
        ButtonCenter,
        ButtonLeft,
        ButtonRight,
        Navigator,
        CenterPanel,
    }

    /// <summary>
    /// Four arrow directions come first (0 to 3), then horizontal and vertical pairs for buttons,
    /// page areas and thumbs.
    /// </summary>
    internal enum ScrollBarStyles
    {
        ArrowLeft,
        ArrowRight,
        ArrowUp,
        ArrowDown,
        HScrollButton,
        VScrollButton,
        HScrollPage,
        VScrollPage,
        HScrollThumb,
        VScrollThumb,
    }
}
