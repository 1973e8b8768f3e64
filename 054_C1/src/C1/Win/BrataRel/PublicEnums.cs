/*
 * Declares the public enums for alignment, selection, auto-complete, date, time and number
 * formats, images, the data navigator, designer item types, and theme brushes and colors. Members
 * are implicit and sequential except in InputNavigatorItems, which is a bit-flag set. The first
 * member of each enum is its default value, so an unset field of type StyleBrush reads as None and
 * one of type InputDateFormat reads as ShortDate.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace C1.Win.BrataRel
{
    /// <summary>
    /// The member list and order match InputContentAlignment, so casting between the two keeps the
    /// name, e.g. Spread is 4 in both. The attribute hides this type from editor IntelliSense.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ContentAlignment
    {
        NotSet,
        Near,
        Far,
        Center,
        Spread,
    }

    /// <summary>
    /// SelectAll is 0 and therefore the default value.
    /// </summary>
    public enum InitialSelection
    {
        SelectAll,
        CaretAtStart,
        CaretAtEnd,
        SelectionStart,
    }

    public enum InputAutoCompleteMode
    {
        None,
        Suggest,
        Append,
    }

    public enum InputContentAlignment
    {
        NotSet,
        Near,
        Far,
        Center,
        Spread,
    }

    /// <summary>
    /// Custom is the last of five members, value 4.
    /// </summary>
    public enum InputDateFormat
    {
        ShortDate,
        LongDate,
        MonthDay,
        YearMonth,
        Custom,
    }

    public enum InputElementType
    {
        ContentElement,
        ToolTippedElement,
        WholeComponent,
    }

    /// <summary>
    /// The Editor attribute makes property grids edit this type with ImageAlignmentEditor. The nine
    /// members form a 3×3 grid in row-major order, so value = row × 3 + column; for example,
    /// MiddleRight = 1 × 3 + 2 = 5.
    /// </summary>
    [Editor(typeof(C1.Win.BrataRel.Design.ImageAlignmentEditor), typeof(UITypeEditor))]
    public enum InputImageAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
    }

    /// <summary>
    /// None is 0, so an unset layout means no special image layout.
    /// </summary>
    public enum InputImageLayout
    {
        None,
        Tile,
        Center,
        Stretch,
        Zoom,
        TileStretch,
    }

    /// <summary>
    /// There are three tile-stretch variants: both axes, horizontal only and vertical only.
    /// </summary>
    public enum InputImageScaling
    {
        Clip,
        Stretch,
        Scale,
        Tile,
        TileStretch,
        TileStretchHorizontal,
        TileStretchVertical,
    }

    /// <summary>
    /// These are sequential values, not flags. Edit, Save and Reload have no matching
    /// InputNavigatorItems flag, and PositionInputBox and CountLabel in that enum have no button
    /// here.
    /// </summary>
    public enum InputNavigatorButton
    {
        MoveFirst,
        MovePrevious,
        MoveNext,
        MoveLast,
        AddNew,
        Delete,
        Edit,
        Apply,
        Cancel,
        Save,
        Reload,
    }

    /// <summary>
    /// Each member is a distinct power of two, so members combine with |. All = 1023 is the OR of
    /// all ten flags from 1 to 512; for example, MoveFirstButton | MoveNextButton = 17, and All
    /// &amp; ~DeleteButton = 895.
    /// </summary>
    [Flags]
    public enum InputNavigatorItems
    {
        None = 0,
        MoveFirstButton = 1,
        MovePreviousButton = 2,
        PositionInputBox = 4,
        CountLabel = 8,
        MoveNextButton = 16,
        MoveLastButton = 32,
        AddNewButton = 64,
        DeleteButton = 128,
        ApplyButton = 256,
        CancelButton = 512,
        All = 1023,
    }

    /// <summary>
    /// Custom (8) is not the last member; Integer follows it with value 9.
    /// </summary>
    public enum InputNumberFormat
    {
        Currency,
        Decimal,
        Scientific,
        FixedPoint,
        General,
        Number,
        Percent,
        Hexadecimal,
        Custom,
        Integer,
    }

    public enum InputTimeFormat
    {
        ShortTime,
        LongTime,
        Custom,
    }

    /// <summary>
    /// These values describe the item kinds offered by IInputComponent.GetEditorNewItemTypes. The
    /// attribute hides the type from IntelliSense.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum NewItemType
    {
        InputButton,
        InputCheckBox,
        InputComboBox,
        InputControlHost,
        InputDataNavigator,
        InputDatePicker,
        InputGroupHeader,
        InputHtmlLabel,
        InputImage,
        InputLabel,
        InputMaskedTextBox,
        InputMenu,
        InputNumericBox,
        InputOption,
        InputProgressBar,
        InputRadioButton,
        InputSeparator,
        InputSplitButton,
        InputTextBox,
        InputTimePicker,
        InputTrackBar,
        InputFlowPanel,
        InputGridPanel,
    }

    /// <summary>
    /// None is 0 and is the default brush. Most other members come in state runs such as Button,
    /// ButtonDisabled, ButtonHot, ButtonPressed and ButtonToggled.
    /// </summary>
    public enum StyleBrush
    {
        None,
        Panel,
        GroupHeader,
        Button,
        ButtonDisabled,
        ButtonHot,
        ButtonPressed,
        ButtonToggled,
        CheckBox,
        CheckBoxHot,
        CheckBoxPressed,
        CheckBoxDisabled,
        CheckBoxChecked,
        CheckBoxCheckedHot,
        CheckBoxCheckedPressed,
        CheckBoxCheckedDisabled,
        ProgressBar,
        ProgressBarDisabled,
        MenuHeader,
        MenuHot,
        MenuPressed,
        MenuCheckBox,
        CalendarHeader,
        CalendarHotDay,
        CalendarPressedDay,
        CalendarToggledDay,
        ScrollBarThumb,
        ScrollBarThumbHot,
        ScrollBarThumbPressed,
        ScrollBarButton,
        ScrollBarButtonHot,
        ScrollBarButtonPressed,
        ScrollBarButtonDisabled,
        ScrollBarTrack,
    }

    /// <summary>
    /// None is 0 and is the default color. FocusedBorderColor is the last member.
    /// </summary>
    public enum StyleColor
    {
        None,
        DisabledText,
        Text,
        HeaderText,
        HeaderDisabledText,
        HeaderGlyphDisabled,
        HeaderGlyph,
        ItemSeparator,
        ButtonText,
        ButtonDisabledText,
        ButtonHotText,
        ButtonPressedText,
        ButtonToggledText,
        ButtonBorder,
        ButtonDisabledBorder,
        ButtonHotBorder,
        ButtonPressedBorder,
        ButtonBoxBorder,
        ButtonBoxHotBorder,
        BoxDisabledBackground,
        BoxBackground,
        BoxBorder,
        BoxDisabledBorder,
        BoxHotBorder,
        BoxDisabledText,
        BoxText,
        CheckMarkDisabled,
        CheckMarkHot,
        CheckMarkPressed,
        CheckMark,
        CheckBoxBorder,
        CheckBoxDisabledBorder,
        CheckBoxHotBorder,
        CheckBoxPressedBorder,
        CheckBoxCheckedBorder,
        CheckBoxCheckedDisabledBorder,
        CheckBoxCheckedHotBorder,
        CheckBoxCheckedPressedBorder,
        ProgressBarBorder,
        ProgressBarDisabledBorder,
        DropDownArrowDisabled,
        DropDownArrowHot,
        DropDownArrowPressed,
        DropDownArrow,
        TextBoxBorder,
        TrackBarGlyphHot,
        TrackBarGlyphDisabled,
        TrackBarGlyphPressed,
        TrackBarGlyph,
        TrackBarSlider,
        TrackBarSliderDisabled,
        TooltipBackground,
        TooltipBorder,
        TooltipText,
        CalendarArrowGlyph,
        CalendarArrowGlyphHot,
        CalendarArrowGlyphPressed,
        CalendarHeaderText,
        CalendarText,
        CalendarTextInactive,
        CalendarHotToggledBorder,
        DayTodayBorder,
        MenuResizeGripper,
        SubmenuArrow,
        DisabledSubmenuArrow,
        HotSubmenuArrow,
        PressedSubmenuArrow,
        StackScrollArrow,
        StackScrollHotArrow,
        DropDownBackground,
        DropDownBorder,
        MenuSeparator,
        MenuHeaderText,
        MenuText,
        MenuDisabledText,
        MenuHotText,
        MenuPressedText,
        MenuCheckBoxBorder,
        MenuCheckMark,
        ScrollBarThumbBorder,
        ScrollBarThumbHotBorder,
        ScrollBarThumbPressedBorder,
        ScrollBarButtonBorder,
        ScrollBarButtonHotBorder,
        ScrollBarButtonPressedBorder,
        ScrollBarButtonDisabledBorder,
        ScrollBarArrow,
        ScrollBarArrowDisabled,
        FocusedBorderColor,
    }
}
