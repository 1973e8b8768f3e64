/*
 * Declares internal enums that name the visual states of drop-downs, calendars, scroll bars,
 * sliders, spinners, split buttons and stack scroll parts. Values are implicit and sequential, so
 * members grouped by direction or side form fixed offsets. Adding a member inside a group moves
 * every later value.
 */
namespace C1.Win.BrataRel
{
    internal enum ComboBoxDropDownState
    {
        Normal,
        Hot,
        EditorHot,
        Pressed,
        Disabled,
    }

    internal enum DatePickerDropDownArrowState
    {
        Normal,
        HotPressed,
        Disabled,
    }

    /// <summary>
    /// Unknown is 0, so an unset mode reads as Unknown rather than as either update kind.
    /// </summary>
    internal enum DateTimeTextChangeMode
    {
        Unknown,
        ValueUpdated,
        TextUpdated,
    }

    internal enum DayCellState
    {
        Focused,
        Hot,
        HotSelected,
        Selected,
        Today,
    }

    internal enum DropDownArrowState
    {
        Normal,
        HotPressed,
        Disabled,
        ComboBoxHotPressed,
    }

    internal enum GripPanelStyle
    {
        Bottom,
        Top,
    }

    internal enum GroupCollapsedState
    {
        Plus,
        Minus,
    }

    /// <summary>
    /// Normal is 0. The nine pressed variants that follow differ in hot, disabled, image, no-image
    /// and right-to-left combinations.
    /// </summary>
    internal enum ImageCellStyle
    {
        Normal,
        PressedHotImage,
        PressedImage,
        PressedDisabledImage,
        PressedHotNoImage,
        PressedNoImage,
        PressedDisabledNoImage,
        PressedRtlHotNoImage,
        PressedRtlNoImage,
        PressedRtlDisabledNoImage,
    }

    /// <summary>
    /// Prev states are 0 and 1 and Next states are 2 and 3, so Next equals Prev + 2; for example,
    /// PrevHot 1 pairs with NextHot 3.
    /// </summary>
    internal enum MonthYearButtonState
    {
        Prev,
        PrevHot,
        Next,
        NextHot,
    }

    internal enum ProgressBarProgressState
    {
        Normal,
        Disabled,
    }

    /// <summary>
    /// UpLeft states are 0 and 1 and DownRight states are 2 and 3, following the same
    /// Normal-then-Disabled order on each side.
    /// </summary>
    internal enum ScrollBarArrowState
    {
        UpLeftNormal,
        UpLeftDisabled,
        DownRightNormal,
        DownRightDisabled,
    }

    internal enum ScrollBarButtonState
    {
        Normal,
        Hot,
        ScrollBarHot,
        Pressed,
        Disabled,
    }

    internal enum ScrollBarGripperState
    {
        Normal,
        ThumbHot,
        ScrollBarHot,
        Pressed,
    }

    internal enum ScrollBarThumbState
    {
        Normal,
        Hot,
        ScrollBarHot,
        Pressed,
        Disabled,
    }

    internal enum ScrollBarTrackState
    {
        Normal,
        Pressed,
    }

    /// <summary>
    /// There are four Prev states followed by four Next states in the same order, so each Next
    /// value equals its Prev value + 4; for example, PrevHot 1 pairs with NextHot 5.
    /// </summary>
    internal enum SliderButtonState
    {
        PrevNormal,
        PrevHot,
        PrevPressed,
        PrevDisabled,
        NextNormal,
        NextHot,
        NextPressed,
        NextDisabled,
    }

    /// <summary>
    /// Three groups (TopLeft, BottomRight, Both) each hold Normal, Hot and Pressed, so value =
    /// group × 3 + state; for example, BothHot = 2 × 3 + 1 = 7.
    /// </summary>
    internal enum SliderThumbState
    {
        TopLeftNormal,
        TopLeftHot,
        TopLeftPressed,
        BottomRightNormal,
        BottomRightHot,
        BottomRightPressed,
        BothNormal,
        BothHot,
        BothPressed,
    }

    /// <summary>
    /// Up states are 0 to 2 and Down states are 3 to 5, so DownHot (4) is UpHot (1) + 3.
    /// </summary>
    internal enum SpinUpDownArrowState
    {
        UpNormal,
        UpHot,
        UpDisabled,
        DownNormal,
        DownHot,
        DownDisabled,
    }

    /// <summary>
    /// Unlike the arrow states, there is no Normal member here: UpHot is 0 and DownHot is 3.
    /// </summary>
    internal enum SpinUpDownButtonState
    {
        UpHot,
        UpEditorHot,
        UpPressed,
        DownHot,
        DownEditorHot,
        DownPressed,
    }

    internal enum SplitButtonState
    {
        Hot,
        LightHot,
        Pressed,
    }

    internal enum SplitDropDownState
    {
        Hot,
        Pressed,
        Releasing,
    }

    internal enum SplitOuterState
    {
        Normal,
        LightHot,
        Disabled,
        HotMenu,
    }

    /// <summary>
    /// Near states are 0 and 1 and Far states are 2 and 3.
    /// </summary>
    internal enum StackScrollArrowState
    {
        NearNormal,
        NearHot,
        FarNormal,
        FarHot,
    }

    internal enum StackScrollButtonState
    {
        Normal,
        Hot,
    }
}
