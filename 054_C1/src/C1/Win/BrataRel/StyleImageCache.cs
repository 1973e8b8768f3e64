/*
 * Loads skin images from embedded PNG resources and keeps them cached per visual style.
 * GetForStyle lazily creates one instance per VisualStyle value, and every caller asking for that
 * style shares it. Each instance maps an item name to the image loaded from a resource named with
 * the style as prefix. Getters either return a whole cached image or pass a cached strip to
 * InputUtil.ExtractImageH or ExtractImageV, with a frame index and a frame count taken from the
 * name count of the matching state enum. Cached images are never removed or disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace C1.Win.BrataRel
{
    internal class StyleImageCache
    {
        #region PanelItem
        /// <summary>
        /// Member names double as resource key fragments, so renaming a member changes which PNG is
        /// loaded. The members keep default values, running from 0 upward in declaration order,
        /// which lets GetImage(PanelItem) index _panelItemNames directly by value.
        /// </summary>
        private enum PanelItem
        {
            CalendarHeader,
            CheckBox,
            ComboBoxDropDown,
            ComboBoxItemSelection,
            ComboBoxPopupBackground,
            ComboBoxTextArea,
            DatePickerDropDownArrow,
            DayCell,
            DropDownArrow,
            GroupCollapsed,
            GroupHeader,
            ImageCell,
            MenuGroupHeader,
            MenuPopupBackground,
            MenuSeparator,
            MonthButton,
            PopupGripPanel,
            PopupResizeGripper,
            ProgressBar,
            ProgressBarProgress,
            RadioButton,
            ScrollBarHArrow,
            ScrollBarHButton,
            ScrollBarHGripper,
            ScrollBarHThumb,
            ScrollBarHTrack,
            ScrollBarVArrow,
            ScrollBarVButton,
            ScrollBarVGripper,
            ScrollBarVThumb,
            ScrollBarVTrack,
            SliderButton,
            SliderHThumb,
            SliderHTick,
            SliderHTrack,
            SliderVThumb,
            SliderVTick,
            SliderVTrack,
            SpinUpDownArrow,
            SpinUpDownButton,
            SplitButton,
            SplitDropDown,
            SplitOuter,
            StackScrollArrowV,
            StackScrollButton,
            SubMenuArrow,
            TextBoxTextArea,
            ToggleButton,
            ToolBarButton,
            YearButton,
        }
        #endregion

        /// <summary>
        /// One slot per VisualStyle name, indexed by the style's integer value; a slot stays null
        /// until the first GetForStyle call for that style fills it.
        /// </summary>
        private static StyleImageCache[] _instanceStack;
        /// <summary>
        /// Enum.GetNames returns names ordered by underlying value, so with PanelItem's default
        /// numbering entry i is the name of the member whose value is i.
        /// </summary>
        private static string[] _panelItemNames;
        /// <summary>
        /// Each of these counts is the number of names in one state or style enum and is passed as
        /// the frame count for that item's strip. Because the count comes from GetNames, an enum
        /// with two names for one value would count both.
        /// </summary>
        private static int _checkBoxStateCount;
        private static int _comboBoxDropDownStateCount;
        private static int _datePickerDropDownArrowStateCount;
        private static int _dayCellStateCount;
        private static int _dropDownArrowStateCount;
        private static int _gripPanelStyleCount;
        private static int _groupCollapsedStateCount;
        private static int _imageCellStyleCount;
        private static int _monthYearButtonStateCount;
        private static int _progressBarProgressStateCount;
        private static int _radioButtonStateCount;
        private static int _scrollBarArrowStateCount;
        private static int _scrollBarButtonStateCount;
        private static int _scrollBarGripperStateCount;
        private static int _scrollBarThumbStateCount;
        private static int _scrollBarTrackStateCount;
        private static int _sliderButtonStateCount;
        private static int _sliderThumbStateCount;
        private static int _spinUpDownArrowStateCount;
        private static int _spinUpDownButtonStateCount;
        private static int _splitButtonStateCount;
        private static int _splitDropDownStateCount;
        private static int _splitOuterStateCount;
        private static int _stackScrollArrowStateCount;
        private static int _stackScrollButtonStateCount;
        private static int _subMenuArrowStateCount;
        private static int _textAreaStateCount;
        private static int _toggleButtonStateCount;
        private static int _toolBarButtonStateCount;
        
        /// <summary>
        /// Keys are bare item names without the style prefix, because each instance serves a single
        /// style; the prefix is added only when building the resource name.
        /// </summary>
        private Dictionary<string, Image> _cache;
        private VisualStyle _style;
        private string _keyBase;

        /// <summary>
        /// The array length is the number of VisualStyle names, so this lookup relies on style
        /// values running from 0 without gaps. A value at or beyond that length throws
        /// IndexOutOfRangeException. The first call for a style creates and stores its instance,
        /// and later calls return that same object.
        /// </summary>
        internal static StyleImageCache GetForStyle(VisualStyle style)
        {
            StyleImageCache instance = _instanceStack[(int)style];
            if (instance == null)
            {
                instance = new StyleImageCache(style);
                _instanceStack[(int)style] = instance;
            }
            return instance;
        }

        static StyleImageCache()
        {
            // The static constructor runs before the type is first used, so the instance array and
            // every frame count are ready before any GetForStyle or getter call.
            _instanceStack = new StyleImageCache[Enum.GetNames(typeof(VisualStyle)).Length];
            _panelItemNames = Enum.GetNames(typeof(PanelItem));
            // CheckBoxState in System.Windows.Forms.VisualStyles has 12 names, so this count is
            // 12; RadioButtonState has 8, giving _radioButtonStateCount 8.
            _checkBoxStateCount = Enum.GetNames(typeof(System.Windows.Forms.VisualStyles.CheckBoxState)).Length;
            _comboBoxDropDownStateCount = Enum.GetNames(typeof(ComboBoxDropDownState)).Length;
            _datePickerDropDownArrowStateCount = Enum.GetNames(typeof(DatePickerDropDownArrowState)).Length;
            _dayCellStateCount = Enum.GetNames(typeof(DayCellState)).Length;
            _dropDownArrowStateCount = Enum.GetNames(typeof(DropDownArrowState)).Length;
            _gripPanelStyleCount = Enum.GetNames(typeof(GripPanelStyle)).Length;
            _groupCollapsedStateCount = Enum.GetNames(typeof(GroupCollapsedState)).Length;
            _imageCellStyleCount = Enum.GetNames(typeof(ImageCellStyle)).Length;
            _monthYearButtonStateCount = Enum.GetNames(typeof(MonthYearButtonState)).Length;
            _progressBarProgressStateCount = Enum.GetNames(typeof(ProgressBarProgressState)).Length;
            _radioButtonStateCount = Enum.GetNames(typeof(System.Windows.Forms.VisualStyles.RadioButtonState)).Length;
            _scrollBarArrowStateCount = Enum.GetNames(typeof(ScrollBarArrowState)).Length;
            _scrollBarButtonStateCount = Enum.GetNames(typeof(ScrollBarButtonState)).Length;
            _scrollBarGripperStateCount = Enum.GetNames(typeof(ScrollBarGripperState)).Length;
            _scrollBarThumbStateCount = Enum.GetNames(typeof(ScrollBarThumbState)).Length;
            _scrollBarTrackStateCount = Enum.GetNames(typeof(ScrollBarTrackState)).Length;
            _sliderButtonStateCount = Enum.GetNames(typeof(SliderButtonState)).Length;
            _sliderThumbStateCount = Enum.GetNames(typeof(SliderThumbState)).Length;
            _spinUpDownArrowStateCount = Enum.GetNames(typeof(SpinUpDownArrowState)).Length;
            _spinUpDownButtonStateCount = Enum.GetNames(typeof(SpinUpDownButtonState)).Length;
            _splitButtonStateCount = Enum.GetNames(typeof(SplitButtonState)).Length;
            _splitDropDownStateCount = Enum.GetNames(typeof(SplitDropDownState)).Length;
            _splitOuterStateCount = Enum.GetNames(typeof(SplitOuterState)).Length;
            _stackScrollArrowStateCount = Enum.GetNames(typeof(StackScrollArrowState)).Length;
            _stackScrollButtonStateCount = Enum.GetNames(typeof(StackScrollButtonState)).Length;
            _subMenuArrowStateCount = Enum.GetNames(typeof(SubMenuArrowState)).Length;
            _textAreaStateCount = Enum.GetNames(typeof(TextAreaState)).Length;
            _toggleButtonStateCount = Enum.GetNames(typeof(ToggleButtonState)).Length;
            _toolBarButtonStateCount = Enum.GetNames(typeof(ToolBarButtonState)).Length;
        }

        /// <summary>
        /// The constructor is private, so GetForStyle is the only way to obtain an instance, which
        /// keeps one cache per style.
        /// </summary>
        private StyleImageCache(VisualStyle style)
        {
            _style = style;
            // Example: for a style whose name is S, requesting the CheckBox item loads the
            // resource "S.CheckBox.png", while the dictionary key stays "CheckBox".
            _keyBase = style.ToString() + ".";
            _cache = new Dictionary<string, Image>();
        }

        private Image GetImage(string key)
        {
            Image img = null;
            // The first request for a key reads the resource; later requests return the same Image
            // object. Callers therefore share it, and disposing it would break every later use of
            // that key for this style.
            if (!_cache.TryGetValue(key, out img))
            {
                // If GetImageFromResource throws, nothing is added to the cache, so the next
                // request for the key tries the load again.
                img = InputUtil.GetImageFromResource(_keyBase + key + ".png");
                // Whatever the loader returns is stored, so each resource is read at most once per
                // key per instance.
                _cache.Add(key, img);
            }
            return img;
        }

        private Image GetImage(PanelItem item)
        {
            // Converts the item to its member name, for example CheckBox to "CheckBox", and defers
            // to the string overload, so both overloads share one cache.
            return GetImage(_panelItemNames[(int)item]);
        }

        internal Image GetCalendarHeaderImage()
        {
            // Whole-image getters like this return the cached instance itself, not a copy, so the
            // caller must leave it undisposed.
            return GetImage(PanelItem.CalendarHeader);
        }

        internal Image GetCheckBoxImage(int index)
        {
            // Takes a plain int instead of CheckBoxState, whose values start at 1 rather than 0,
            // so the caller supplies the frame position; the frame count passed is 12.
            return InputUtil.ExtractImageH(GetImage(PanelItem.CheckBox),
                index, _checkBoxStateCount);
        }

        internal Image GetComboBoxDropDownImage(ComboBoxDropDownState state)
        {
            // Strip getters pass the state's integer value unchanged as the index, so the order of
            // the state enum's members must follow the frame order in the PNG.
            return InputUtil.ExtractImageH(GetImage(PanelItem.ComboBoxDropDown),
                (int)state, _comboBoxDropDownStateCount);
        }

        internal Image GetComboBoxItemSelectionImage()
        {
            return GetImage(PanelItem.ComboBoxItemSelection);
        }

        internal Image GetComboBoxPopupBackgroundImage()
        {
            return GetImage(PanelItem.ComboBoxPopupBackground);
        }

        internal Image GetComboBoxTextAreaImage(TextAreaState state)
        {
            // ComboBoxTextArea and TextBoxTextArea both take TextAreaState and share
            // _textAreaStateCount, so the two strips must hold the same number of frames.
            return InputUtil.ExtractImageH(GetImage(PanelItem.ComboBoxTextArea),
                (int)state, _textAreaStateCount);
        }

        internal Image GetDatePickerDropDownArrowImage(DatePickerDropDownArrowState state)
        {
            // ExtractImageV is used here and for the day cell, drop-down arrow, group-collapsed,
            // grip panel, progress, vertical scroll arrow, horizontal scroll thumb, vertical
            // slider thumb, spin arrow, spin button and stack-scroll arrow items; the other strip
            // items use ExtractImageH.
            return InputUtil.ExtractImageV(GetImage(PanelItem.DatePickerDropDownArrow),
                (int)state, _datePickerDropDownArrowStateCount);
        }

        internal Image GetDayCellImage(DayCellState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.DayCell),
                (int)state, _dayCellStateCount);
        }

        internal Image GetDropDownArrowImage(DropDownArrowState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.DropDownArrow),
                (int)state, _dropDownArrowStateCount);
        }

        internal Image GetGroupCollapsedImage(GroupCollapsedState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.GroupCollapsed),
                (int)state, _groupCollapsedStateCount);
        }

        internal Image GetGroupHeaderImage()
        {
            return GetImage(PanelItem.GroupHeader);
        }

        internal Image GetImageCellImage(ImageCellStyle style)
        {
            // The frame is chosen by an ImageCellStyle value rather than by a state, with the
            // frame count taken from that style enum.
            return InputUtil.ExtractImageH(GetImage(PanelItem.ImageCell),
                (int)style, _imageCellStyleCount);
        }

        internal Image GetMenuGroupHeaderImage()
        {
            return GetImage(PanelItem.MenuGroupHeader);
        }

        internal Image GetMenuPopupBackgroundImage()
        {
            return GetImage(PanelItem.MenuPopupBackground);
        }

        internal Image GetMenuSeparatorImage()
        {
            return GetImage(PanelItem.MenuSeparator);
        }

        internal Image GetMonthButtonImage(MonthYearButtonState state)
        {
            // MonthButton and YearButton both index by MonthYearButtonState and share
            // _monthYearButtonStateCount, so both strips need that many frames.
            return InputUtil.ExtractImageH(GetImage(PanelItem.MonthButton),
                (int)state, _monthYearButtonStateCount);
        }

        internal Image GetPopupGripPanelImage(GripPanelStyle style)
        {
            // The grip panel frame is chosen by GripPanelStyle rather than by a state.
            return InputUtil.ExtractImageV(GetImage(PanelItem.PopupGripPanel),
                (int)style, _gripPanelStyleCount);
        }

        internal Image GetPopupResizeGripperImage()
        {
            return GetImage(PanelItem.PopupResizeGripper);
        }

        internal Image GetProgressBarImage()
        {
            return GetImage(PanelItem.ProgressBar);
        }

        internal Image GetProgressBarProgressImage(ProgressBarProgressState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.ProgressBarProgress),
                (int)state, _progressBarProgressStateCount);
        }

        internal Image GetRadioButtonImage(int index)
        {
            // Like GetCheckBoxImage, takes a raw int index, because RadioButtonState values also
            // start at 1; the frame count passed is 8.
            return InputUtil.ExtractImageH(GetImage(PanelItem.RadioButton),
                index, _radioButtonStateCount);
        }
        
        internal Image GetScrollBarHArrowImage(ScrollBarArrowState state)
        {
            // Horizontal and vertical scroll arrows share ScrollBarArrowState and its count, but
            // this one goes through ExtractImageH while GetScrollBarVArrowImage uses
            // ExtractImageV.
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarHArrow),
                (int)state, _scrollBarArrowStateCount);
        }

        internal Image GetScrollBarHButtonImage(ScrollBarButtonState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarHButton),
                (int)state, _scrollBarButtonStateCount);
        }

        internal Image GetScrollBarHGripperImage(ScrollBarGripperState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarHGripper),
                (int)state, _scrollBarGripperStateCount);
        }

        internal Image GetScrollBarHThumbImage(ScrollBarThumbState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.ScrollBarHThumb),
                (int)state, _scrollBarThumbStateCount);
        }

        internal Image GetScrollBarHTrackImage(ScrollBarTrackState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarHTrack),
                (int)state, _scrollBarTrackStateCount);
        }

        internal Image GetScrollBarVArrowImage(ScrollBarArrowState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.ScrollBarVArrow),
                (int)state, _scrollBarArrowStateCount);
        }

        internal Image GetScrollBarVButtonImage(ScrollBarButtonState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarVButton),
                (int)state, _scrollBarButtonStateCount);
        }

        internal Image GetScrollBarVGripperImage(ScrollBarGripperState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarVGripper),
                (int)state, _scrollBarGripperStateCount);
        }

        internal Image GetScrollBarVThumbImage(ScrollBarThumbState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarVThumb),
                (int)state, _scrollBarThumbStateCount);
        }

        internal Image GetScrollBarVTrackImage(ScrollBarTrackState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ScrollBarVTrack),
                (int)state, _scrollBarTrackStateCount);
        }

        internal Image GetSliderButtonImage(SliderButtonState state)
        {
            // The slider button strip is indexed by SliderButtonState, whose name count gives the
            // frame count.
            return InputUtil.ExtractImageH(GetImage(PanelItem.SliderButton),
                (int)state, _sliderButtonStateCount);
        }

        internal Image GetSliderHThumbImage(SliderThumbState state)
        {
            // The horizontal and vertical slider thumbs share SliderThumbState and
            // _sliderThumbStateCount, but they use different extract methods.
            return InputUtil.ExtractImageH(GetImage(PanelItem.SliderHThumb),
                (int)state, _sliderThumbStateCount);
        }

        internal Image GetSliderHTickImage()
        {
            // Tick and track images have no states and are returned whole from the cache.
            return GetImage(PanelItem.SliderHTick);
        }

        internal Image GetSliderHTrackImage()
        {
            return GetImage(PanelItem.SliderHTrack);
        }

        internal Image GetSliderVThumbImage(SliderThumbState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.SliderVThumb),
                (int)state, _sliderThumbStateCount);
        }

        internal Image GetSliderVTickImage()
        {
            return GetImage(PanelItem.SliderVTick);
        }

        internal Image GetSliderVTrackImage()
        {
            return GetImage(PanelItem.SliderVTrack);
        }

        internal Image GetSpinUpDownArrowImage(SpinUpDownArrowState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.SpinUpDownArrow),
                (int)state, _spinUpDownArrowStateCount);
        }

        internal Image GetSpinUpDownButtonImage(SpinUpDownButtonState state)
        {
            return InputUtil.ExtractImageV(GetImage(PanelItem.SpinUpDownButton),
                (int)state, _spinUpDownButtonStateCount);
        }

        internal Image GetSplitButtonImage(SplitButtonState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.SplitButton),
                (int)state, _splitButtonStateCount);
        }

        internal Image GetSplitDropDownImage(SplitDropDownState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.SplitDropDown),
                (int)state, _splitDropDownStateCount);
        }

        internal Image GetSplitOuterImage(SplitOuterState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.SplitOuter),
                (int)state, _splitOuterStateCount);
        }

        internal Image GetStackScrollArrowImage(StackScrollArrowState state)
        {
            // The cached item is StackScrollArrowV, and no horizontal stack-scroll arrow item
            // exists in PanelItem.
            return InputUtil.ExtractImageV(GetImage(PanelItem.StackScrollArrowV),
                (int)state, _stackScrollArrowStateCount);
        }

        internal Image GetStackScrollButtonImage(StackScrollButtonState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.StackScrollButton),
                (int)state, _stackScrollButtonStateCount);
        }

        internal Image GetSubMenuArrowImage(SubMenuArrowState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.SubMenuArrow),
                (int)state, _subMenuArrowStateCount);
        }

        internal Image GetTextBoxTextAreaImage(TextAreaState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.TextBoxTextArea),
                (int)state, _textAreaStateCount);
        }

        internal Image GetToggleButtonImage(ToggleButtonState state)
        {
            return InputUtil.ExtractImageH(GetImage(PanelItem.ToggleButton),
                (int)state, _toggleButtonStateCount);
        }

        internal Image GetToolBarButtonImage(ToolBarButtonState state)
        {
            // The frame count for the toolbar button strip comes from the name count of
            // ToolBarButtonState.
            return InputUtil.ExtractImageH(GetImage(PanelItem.ToolBarButton),
                (int)state, _toolBarButtonStateCount);
        }

        internal Image GetYearButtonImage(MonthYearButtonState state)
        {
            // This is the same call as GetMonthButtonImage except that the strip comes from the
            // YearButton item.
            return InputUtil.ExtractImageH(GetImage(PanelItem.YearButton),
                (int)state, _monthYearButtonStateCount);
        }
    }
}
