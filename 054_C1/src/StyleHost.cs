/*
 * Builds one theme per visual style: it loads the style's images from a StyleImageCache, fills a
 * table of brushes, and exposes both to StyleSet and the rest of the panel. GetTheme keeps one
 * shared instance per VisualStyle in a static array and creates it on first request. The
 * constructor runs InitBrushes first and then loads every image, so the theme is complete once the
 * constructor returns. StyleSet, nested in this partial class, reads the private image fields, the
 * static hot-text brushes and the category counts directly.
 */
#region	USING ================================================================================================USING
using System;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

using C1.Framework;
using C1.Win.BrataRel;

#endregion USING

#region	================================================================================================ CLASS

/// <summary>
/// Holds the themed images and brushes of one visual style of the input panel.
/// </summary>
internal partial class StyleHost : Theme
{
	#region VARIABLES

	#region ------------------------------------------------------------------------------------------------------ PUBLIC
	internal static readonly Color SeparatorGray = Color.FromArgb(139, 139, 139);

	internal static readonly Color AccentRed = Color.Red;

	/// <summary>
	/// Static brushes shared by every theme and every StyleSet, used for hot calendar day text and
	/// hot trailing-day text. They are created once when the type is initialised.
	/// </summary>
	private static Brush _textHotBrush = new SolidBrush(Color.FromArgb(0, 102, 204));
	private static Brush _textHotTrailBrush = new SolidBrush(Color.FromArgb(177, 197, 252));
	#endregion

	#region ------------------------------------------------------------------------------------------------------ INTERNAL

	/// <summary>
	/// One slot per VisualStyle name, filled lazily by GetTheme. It is indexed by casting the enum,
	/// so VisualStyle values are expected to run from 0 upward without gaps.
	/// </summary>
	private static StyleHost[] _defaultThemes = new StyleHost[Enum.GetNames(typeof(VisualStyle)).Length];

	/// <summary>
	/// Lengths of StyleSet's category arrays, taken once from the number of names in each enum;
	/// StyleSet's indexers rely on every enum value being below its count.
	/// </summary>
	private static int _coreStylesCount = Enum.GetNames(typeof(CoreStyles)).Length;
	private static int _comboStylesCount = Enum.GetNames(typeof(ComboBoxStyles)).Length;
	private static int _groupStylesCount = Enum.GetNames(typeof(GroupStyles)).Length;
	private static int _menuStylesCount = Enum.GetNames(typeof(MenuStyles)).Length;
	private static int _navigatorStylesCount = Enum.GetNames(typeof(NavigatorStyles)).Length;
	private static int _scrollStylesCount = Enum.GetNames(typeof(ScrollBarStyles)).Length;
	private static int _calendarStylesCount = Enum.GetNames(typeof(CalendarStyles)).Length;
	private static int _trackBarStylesCount = Enum.GetNames(typeof(TrackBarStyles)).Length;
	#endregion

	#region ------------------------------------------------------------------------------------------------------ PRIVATE
	/// <summary>
	/// Selects the InitBrushes branch and decides HasNewLook and IsOffice2010.
	/// </summary>
	private VisualStyle _enumName;
	/// <summary>
	/// Image source for this visual style, kept as a field.
	/// </summary>
	private StyleImageCache _resource;

	/// <summary>
	/// Indexed by InputThemeBrush cast to int; filled by InitBrushes, and any slot its branch does
	/// not set stays null.
	/// </summary>
	private Brush[]
		_brushes;
	private Image[]
		_checkBoxImages,
		_radioButtonImages;

	// various images
	private Image
		_menuPopupBackgroundImage, _comboPopupBackgroundImage, _splitButtonLightHotImage,
		_hScrollButtonNormalImage, _hScrollButtonBarHotImage,
		_hScrollThumbNormalImage, _hScrollThumbBarHotImage, _hScrollGripperImage,
		_vScrollButtonNormalImage, _vScrollButtonBarHotImage,
		_vScrollThumbNormalImage, _vScrollThumbBarHotImage, _vScrollGripperImage,
		_comboItemSelectionImage,
		_comboDropDownNormalImage, _comboDropDownDisabledImage, _comboDropDownEditorHotImage,
		_comboDropDownHotImage, _comboDropDownPressedImage,
		_comboTextAreaNormalImage, _comboTextAreaDisabledImage, _comboTextAreaActiveImage,
		_textAreaNormalImage, _textAreaDisabledImage, _textAreaActiveImage,
		_spinUpHotImage, _spinUpEditorHotImage, _spinUpPressedImage,
		_spinDownHotImage, _spinDownEditorHotImage, _spinDownPressedImage,
		_groupPlusImage, _groupMinusImage,
		_sliderHTickImage, _sliderVTickImage,
		_toggleButtonNormalImage, _toggleButtonDisabledImage, _toggleButtonHotImage, _toggleButtonPressedImage,
		_imageCellNormalImage,
		_dropDownArrowNormalImage, _dropDownArrowDisabledImage, _dropDownArrowHotImage,
		_dateArrowDisabledImage, _dateArrowNormalImage, _dateArrowHotImage,
		_progressBarImage, _progressDisabledImage, _progressNormalImage,
		_spinUpArrowHotImage, _spinUpArrowNormalImage, _spinUpArrowDisabledImage,
		_spinDownArrowHotImage, _spinDownArrowNormalImage, _spinDownArrowDisabledImage,
		_textBoxNormalImage, _textBoxDisabledImage, _textBoxActiveImage,
		_comboArrowHotImage,
		_optionHighlightImage,
		_gripperImage, _gripPanelBottomImage, _gripPanelTopImage,
		_groupHeaderImage, _menuGroupHeaderImage,
		_togglePressedImage, _togglePressedHotImage, _togglePressedDisabledImage,
		_toggleNoImagePressedImage, _toggleNoImagePressedHotImage, _toggleNoImagePressedDisabledImage,
		_toggleRtlPressedImage, _toggleRtlPressedHotImage, _toggleRtlPressedDisabledImage,
		_subMenuArrowDisabledImage, _subMenuArrowNormalImage,
		_menuSeparatorImage,
		_splitButtonHotImage, _splitButtonPressedImage,
		_splitDropDownHotImage, _splitDropDownPressedImage,
		_splitOuterLightHotImage, _splitOuterDisabledImage, _splitOuterNormalImage, _splitOuterHotMenuImage,
		_stackButtonNormalImage, _stackButtonHotImage,
		_stackArrowNearImage, _stackArrowFarImage,
		_toolBarSingleHotImage, _toolBarSinglePressedImage, _toolBarSingleDisabledImage, _toolBarSingleNormalImage,
		_toolBarMiddleNormalImage, _toolBarMiddleDisabledImage, _toolBarMiddleHotImage, _toolBarMiddlePressedImage,
		_toolBarFirstNormalImage, _toolBarFirstDisabledImage, _toolBarFirstHotImage, _toolBarFirstPressedImage,
		_toolBarLastNormalImage, _toolBarLastDisabledImage, _toolBarLastHotImage, _toolBarLastPressedImage,
		_hArrowUpLeftDisabledImage, _hArrowUpLeftNormalImage, _hArrowDownRightDisabledImage, _hArrowDownRightNormalImage,
		_vArrowUpLeftDisabledImage, _vArrowUpLeftNormalImage, _vArrowDownRightDisabledImage, _vArrowDownRightNormalImage,
		_hScrollButtonHotImage, _hScrollButtonPressedImage, _hScrollButtonDisabledImage,
		_vScrollButtonHotImage, _vScrollButtonPressedImage, _vScrollButtonDisabledImage,
		_hScrollTrackPressedImage, _hScrollTrackNormalImage,
		_vScrollTrackPressedImage, _vScrollTrackNormalImage,
		_hScrollThumbHotImage, _hScrollThumbPressedImage, _hScrollThumbDisabledImage,
		_vScrollThumbHotImage, _vScrollThumbPressedImage, _vScrollThumbDisabledImage,
		_dayFocusedImage, _dayHotImage, _dayHotSelectedImage, _daySelectedImage, _dayTodayImage,
		_calendarHeaderImage,
		_prevMonthNormalImage, _prevMonthHotImage, _nextMonthNormalImage, _nextMonthHotImage,
		_prevYearNormalImage, _prevYearHotImage, _nextYearNormalImage, _nextYearHotImage,
		_sliderPrevNormalImage, _sliderPrevDisabledImage, _sliderPrevHotImage, _sliderPrevPressedImage,
		_sliderNextNormalImage, _sliderNextDisabledImage, _sliderNextHotImage, _sliderNextPressedImage,
		_horizontalSliderImage, _verticalSliderImage,
		_horizThumbNormalImage, _horizThumbHotImage, _horizThumbPressedImage,
		_vertThumbNormalImage, _vertThumbHotImage, _vertThumbPressedImage;

	/// <summary>
	/// Stays white unless the default brush branch finds a non-white system window colour.
	/// </summary>
	internal Color BackgroundColor = Color.White;

	#endregion ---------------------------------------------------------------------------------------------------

	#endregion VARIABLES

	#region CONSTRUCTOR

	/// <summary>
	/// Returns the shared theme of the given visual style, creating it on first use.
	/// </summary>
	public static StyleHost GetTheme(VisualStyle visualStyle)
	{
		// The first call for a style builds the theme, loading all its images and brushes; later
		// calls return that same object, and two different styles never share an instance.
		int index = (int)visualStyle;
		StyleHost theme = _defaultThemes[index];
		if (theme == null)
		{
			theme = new StyleHost(visualStyle);
			_defaultThemes[index] = theme;
		}
		return theme;
	}

	/// <summary>
	/// Passes the enum's name to the base Theme as its name string.
	/// </summary>
	public StyleHost(VisualStyle enumName)
		: base(enumName.ToString())
	{
		// values initialization
		_enumName = enumName;

		// -- resources
		StyleImageCache resource = StyleImageCache.GetForStyle(enumName);
		// Brushes are set up before any image is loaded.
		_resource = resource;

		// brushes
		InitBrushes();

		// -- images
		// check box
		_checkBoxImages = new Image[13];
		// The VisualStyles CheckBoxState values run from 1 (UncheckedNormal) to 12
		// (MixedDisabled), so the 13-slot array leaves slot 0 null and resource image n lands in
		// slot n + 1.
		_checkBoxImages[(int)CheckBoxState.UncheckedNormal] = resource.GetCheckBoxImage(0);
		_checkBoxImages[(int)CheckBoxState.UncheckedHot] = resource.GetCheckBoxImage(1);
		_checkBoxImages[(int)CheckBoxState.UncheckedPressed] = resource.GetCheckBoxImage(2);
		_checkBoxImages[(int)CheckBoxState.UncheckedDisabled] = resource.GetCheckBoxImage(3);
		_checkBoxImages[(int)CheckBoxState.CheckedNormal] = resource.GetCheckBoxImage(4);
		_checkBoxImages[(int)CheckBoxState.CheckedHot] = resource.GetCheckBoxImage(5);
		_checkBoxImages[(int)CheckBoxState.CheckedPressed] = resource.GetCheckBoxImage(6);
		_checkBoxImages[(int)CheckBoxState.CheckedDisabled] = resource.GetCheckBoxImage(7);
		_checkBoxImages[(int)CheckBoxState.MixedNormal] = resource.GetCheckBoxImage(8);
		_checkBoxImages[(int)CheckBoxState.MixedHot] = resource.GetCheckBoxImage(9);
		_checkBoxImages[(int)CheckBoxState.MixedPressed] = resource.GetCheckBoxImage(10);
		_checkBoxImages[(int)CheckBoxState.MixedDisabled] = resource.GetCheckBoxImage(11);

		// radio button
		_radioButtonImages = new Image[9];
		// RadioButtonState runs from 1 to 8, so the 9-slot array again leaves slot 0 null.
		_radioButtonImages[(int)RadioButtonState.UncheckedNormal] = resource.GetRadioButtonImage(0);
		_radioButtonImages[(int)RadioButtonState.UncheckedHot] = resource.GetRadioButtonImage(1);
		_radioButtonImages[(int)RadioButtonState.UncheckedPressed] = resource.GetRadioButtonImage(2);
		_radioButtonImages[(int)RadioButtonState.UncheckedDisabled] = resource.GetRadioButtonImage(3);
		_radioButtonImages[(int)RadioButtonState.CheckedNormal] = resource.GetRadioButtonImage(4);
		_radioButtonImages[(int)RadioButtonState.CheckedHot] = resource.GetRadioButtonImage(5);
		_radioButtonImages[(int)RadioButtonState.CheckedPressed] = resource.GetRadioButtonImage(6);
		_radioButtonImages[(int)RadioButtonState.CheckedDisabled] = resource.GetRadioButtonImage(7);

		// These two popup backgrounds are exposed as PlainImage and HeaderImage.
		_menuPopupBackgroundImage = resource.GetMenuPopupBackgroundImage();
		_comboPopupBackgroundImage = resource.GetComboBoxPopupBackgroundImage();
		_splitButtonLightHotImage = resource.GetSplitButtonImage(SplitButtonState.LightHot);

		// scroll bars
		_hScrollButtonNormalImage = resource.GetScrollBarHButtonImage(ScrollBarButtonState.Normal);
		// The Normal and ScrollBarHot button and thumb images and the grippers back the Scroll*
		// and ScrollTrack* properties. The Hot, Pressed and Disabled variants loaded further down
		// feed StyleSet's scroll bar styles.
		_hScrollButtonBarHotImage = resource.GetScrollBarHButtonImage(ScrollBarButtonState.ScrollBarHot);
		_hScrollThumbNormalImage = resource.GetScrollBarHThumbImage(ScrollBarThumbState.Normal);
		_hScrollThumbBarHotImage = resource.GetScrollBarHThumbImage(ScrollBarThumbState.ScrollBarHot);
		_hScrollGripperImage = resource.GetScrollBarHGripperImage(ScrollBarGripperState.Normal);
		_vScrollButtonNormalImage = resource.GetScrollBarVButtonImage(ScrollBarButtonState.Normal);
		_vScrollButtonBarHotImage = resource.GetScrollBarVButtonImage(ScrollBarButtonState.ScrollBarHot);
		_vScrollThumbNormalImage = resource.GetScrollBarVThumbImage(ScrollBarThumbState.Normal);
		_vScrollThumbBarHotImage = resource.GetScrollBarVThumbImage(ScrollBarThumbState.ScrollBarHot);
		_vScrollGripperImage = resource.GetScrollBarVGripperImage(ScrollBarGripperState.Normal);

		// combobox
		_comboItemSelectionImage = resource.GetComboBoxItemSelectionImage();
		// Drop-down button and text area images for the combo box; the text area ones back the
		// TextArea* properties.
		_comboDropDownNormalImage = resource.GetComboBoxDropDownImage(ComboBoxDropDownState.Normal);
		_comboDropDownDisabledImage = resource.GetComboBoxDropDownImage(ComboBoxDropDownState.Disabled);
		_comboDropDownEditorHotImage = resource.GetComboBoxDropDownImage(ComboBoxDropDownState.EditorHot);
		_comboDropDownHotImage = resource.GetComboBoxDropDownImage(ComboBoxDropDownState.Hot);
		_comboDropDownPressedImage = resource.GetComboBoxDropDownImage(ComboBoxDropDownState.Pressed);
		_comboTextAreaNormalImage = resource.GetComboBoxTextAreaImage(TextAreaState.Normal);
		_comboTextAreaDisabledImage = resource.GetComboBoxTextAreaImage(TextAreaState.Disabled);
		_comboTextAreaActiveImage = resource.GetComboBoxTextAreaImage(TextAreaState.Active);

		// text boxes
		_textAreaNormalImage = resource.GetTextBoxTextAreaImage(TextAreaState.Normal);
		// These make the same three calls as the _textBox* fields below. These fields back the
		// TextAreaBorder* properties, while StyleSet uses the _textBox* ones.
		_textAreaDisabledImage = resource.GetTextBoxTextAreaImage(TextAreaState.Disabled);
		_textAreaActiveImage = resource.GetTextBoxTextAreaImage(TextAreaState.Active);

		// updown buttons
		_spinUpHotImage = resource.GetSpinUpDownButtonImage(SpinUpDownButtonState.UpHot);
		_spinUpEditorHotImage = resource.GetSpinUpDownButtonImage(SpinUpDownButtonState.UpEditorHot);
		_spinUpPressedImage = resource.GetSpinUpDownButtonImage(SpinUpDownButtonState.UpPressed);
		_spinDownHotImage = resource.GetSpinUpDownButtonImage(SpinUpDownButtonState.DownHot);
		_spinDownEditorHotImage = resource.GetSpinUpDownButtonImage(SpinUpDownButtonState.DownEditorHot);
		_spinDownPressedImage = resource.GetSpinUpDownButtonImage(SpinUpDownButtonState.DownPressed);

		// group
		_groupPlusImage = resource.GetGroupCollapsedImage(GroupCollapsedState.Plus);
		_groupMinusImage = resource.GetGroupCollapsedImage(GroupCollapsedState.Minus);
		// Read through _resource, which holds the same cache as resource from the top of the
		// constructor. They back CollapseBackImage and ExpandBackImage.
		_sliderHTickImage = this._resource.GetSliderHTickImage();
		_sliderVTickImage = this._resource.GetSliderVTickImage();

		// ToggleButton
		_toggleButtonNormalImage = resource.GetToggleButtonImage(ToggleButtonState.Normal);
		// The four toggle button images serve several StyleSet entries: ButtonInner, the
		// non-editable combo drop-down, the menu drop-down element and menu item hover.
		_toggleButtonDisabledImage = resource.GetToggleButtonImage(ToggleButtonState.Disabled);
		_toggleButtonHotImage = resource.GetToggleButtonImage(ToggleButtonState.Hot);
		_toggleButtonPressedImage = resource.GetToggleButtonImage(ToggleButtonState.Pressed);
		// Button Image Cell
		_imageCellNormalImage = resource.GetImageCellImage(ImageCellStyle.Normal);
		// Drop Down image
		_dropDownArrowNormalImage = resource.GetDropDownArrowImage(DropDownArrowState.Normal);
		_dropDownArrowDisabledImage = resource.GetDropDownArrowImage(DropDownArrowState.Disabled);
		// The menu arrow's hot image comes from the HotPressed state, and the combo arrow's hot
		// image below comes from ComboBoxHotPressed.
		_dropDownArrowHotImage = resource.GetDropDownArrowImage(DropDownArrowState.HotPressed);
		// The split button and split drop-down hot images are loaded here; their pressed images
		// are loaded with the menu images below.
		_splitButtonHotImage = resource.GetSplitButtonImage(SplitButtonState.Hot);
		_splitDropDownHotImage = resource.GetSplitDropDownImage(SplitDropDownState.Hot);

		// datepicker
		_dateArrowDisabledImage = resource.GetDatePickerDropDownArrowImage(DatePickerDropDownArrowState.Disabled);
		_dateArrowNormalImage = resource.GetDatePickerDropDownArrowImage(DatePickerDropDownArrowState.Normal);
		_dateArrowHotImage = resource.GetDatePickerDropDownArrowImage(DatePickerDropDownArrowState.HotPressed);

		// progress bar
		_progressBarImage = resource.GetProgressBarImage();
		_progressDisabledImage = resource.GetProgressBarProgressImage(ProgressBarProgressState.Disabled);
		_progressNormalImage = resource.GetProgressBarProgressImage(ProgressBarProgressState.Normal);

		// updown arrows
		_spinUpArrowHotImage = resource.GetSpinUpDownArrowImage(SpinUpDownArrowState.UpHot);
		_spinUpArrowNormalImage = resource.GetSpinUpDownArrowImage(SpinUpDownArrowState.UpNormal);
		_spinUpArrowDisabledImage = resource.GetSpinUpDownArrowImage(SpinUpDownArrowState.UpDisabled);
		_spinDownArrowHotImage = resource.GetSpinUpDownArrowImage(SpinUpDownArrowState.DownHot);
		_spinDownArrowNormalImage = resource.GetSpinUpDownArrowImage(SpinUpDownArrowState.DownNormal);
		_spinDownArrowDisabledImage = resource.GetSpinUpDownArrowImage(SpinUpDownArrowState.DownDisabled);

		// textbox
		_textBoxNormalImage = resource.GetTextBoxTextAreaImage(TextAreaState.Normal);
		_textBoxDisabledImage = resource.GetTextBoxTextAreaImage(TextAreaState.Disabled);
		_textBoxActiveImage = resource.GetTextBoxTextAreaImage(TextAreaState.Active);

		_comboArrowHotImage = resource.GetDropDownArrowImage(DropDownArrowState.ComboBoxHotPressed);
		// Same call as _comboItemSelectionImage; this field supplies the hot and pressed back
		// image of combo box options.
		_optionHighlightImage = resource.GetComboBoxItemSelectionImage();
		_gripperImage = resource.GetPopupResizeGripperImage();
		_gripPanelBottomImage = resource.GetPopupGripPanelImage(GripPanelStyle.Bottom);
		_gripPanelTopImage = resource.GetPopupGripPanelImage(GripPanelStyle.Top);

		// group headers
		_groupHeaderImage = resource.GetGroupHeaderImage();
		_menuGroupHeaderImage = resource.GetMenuGroupHeaderImage();

		// menu toggle cells
		_togglePressedImage = resource.GetImageCellImage(ImageCellStyle.PressedImage);
		// Pressed, hot-pressed and disabled cell images in three sets, with image, without image,
		// and right-to-left without image, for the three menu toggle cell styles.
		_togglePressedHotImage = resource.GetImageCellImage(ImageCellStyle.PressedHotImage);
		_togglePressedDisabledImage = resource.GetImageCellImage(ImageCellStyle.PressedDisabledImage);
		_toggleNoImagePressedImage = resource.GetImageCellImage(ImageCellStyle.PressedNoImage);
		_toggleNoImagePressedHotImage = resource.GetImageCellImage(ImageCellStyle.PressedHotNoImage);
		_toggleNoImagePressedDisabledImage = resource.GetImageCellImage(ImageCellStyle.PressedDisabledNoImage);
		_toggleRtlPressedImage = resource.GetImageCellImage(ImageCellStyle.PressedRtlNoImage);
		_toggleRtlPressedHotImage = resource.GetImageCellImage(ImageCellStyle.PressedRtlHotNoImage);
		_toggleRtlPressedDisabledImage = resource.GetImageCellImage(ImageCellStyle.PressedRtlDisabledNoImage);

		// menu
		_subMenuArrowDisabledImage = resource.GetSubMenuArrowImage(SubMenuArrowState.Disabled);
		_subMenuArrowNormalImage = resource.GetSubMenuArrowImage(SubMenuArrowState.Normal);
		// StyleSet may make a width-scaled copy of this image when the design zoom is not 1.
		_menuSeparatorImage = resource.GetMenuSeparatorImage();
		_splitButtonPressedImage = resource.GetSplitButtonImage(SplitButtonState.Pressed);
		_splitDropDownPressedImage = resource.GetSplitDropDownImage(SplitDropDownState.Pressed);
		_splitOuterLightHotImage = resource.GetSplitOuterImage(SplitOuterState.LightHot);
		_splitOuterDisabledImage = resource.GetSplitOuterImage(SplitOuterState.Disabled);
		_splitOuterNormalImage = resource.GetSplitOuterImage(SplitOuterState.Normal);
		_splitOuterHotMenuImage = resource.GetSplitOuterImage(SplitOuterState.HotMenu);
		_stackButtonNormalImage = resource.GetStackScrollButtonImage(StackScrollButtonState.Normal);
		_stackButtonHotImage = resource.GetStackScrollButtonImage(StackScrollButtonState.Hot);
		_stackArrowNearImage = resource.GetStackScrollArrowImage(StackScrollArrowState.NearNormal);
		_stackArrowFarImage = resource.GetStackScrollArrowImage(StackScrollArrowState.FarNormal);

		// navigator buttons
		_toolBarSingleHotImage = resource.GetToolBarButtonImage(ToolBarButtonState.SingleHot);
		// Navigator button images: four segment positions (single, first, middle, last), each in
		// four states.
		_toolBarSinglePressedImage = resource.GetToolBarButtonImage(ToolBarButtonState.SinglePressed);
		_toolBarSingleDisabledImage = resource.GetToolBarButtonImage(ToolBarButtonState.SingleDisabled);
		_toolBarSingleNormalImage = resource.GetToolBarButtonImage(ToolBarButtonState.SingleNormal);
		_toolBarMiddleNormalImage = resource.GetToolBarButtonImage(ToolBarButtonState.MiddleNormal);
		_toolBarMiddleDisabledImage = resource.GetToolBarButtonImage(ToolBarButtonState.MiddleDisabled);
		_toolBarMiddleHotImage = resource.GetToolBarButtonImage(ToolBarButtonState.MiddleHot);
		_toolBarMiddlePressedImage = resource.GetToolBarButtonImage(ToolBarButtonState.MiddlePressed);
		_toolBarFirstNormalImage = resource.GetToolBarButtonImage(ToolBarButtonState.FirstNormal);
		_toolBarFirstDisabledImage = resource.GetToolBarButtonImage(ToolBarButtonState.FirstDisabled);
		_toolBarFirstHotImage = resource.GetToolBarButtonImage(ToolBarButtonState.FirstHot);
		_toolBarFirstPressedImage = resource.GetToolBarButtonImage(ToolBarButtonState.FirstPressed);
		_toolBarLastNormalImage = resource.GetToolBarButtonImage(ToolBarButtonState.LastNormal);
		_toolBarLastDisabledImage = resource.GetToolBarButtonImage(ToolBarButtonState.LastDisabled);
		_toolBarLastHotImage = resource.GetToolBarButtonImage(ToolBarButtonState.LastHot);
		_toolBarLastPressedImage = resource.GetToolBarButtonImage(ToolBarButtonState.LastPressed);

		// scroll arrows
		_hArrowUpLeftDisabledImage = resource.GetScrollBarHArrowImage(ScrollBarArrowState.UpLeftDisabled);
		// Scroll arrows have only normal and disabled images in each direction.
		_hArrowUpLeftNormalImage = resource.GetScrollBarHArrowImage(ScrollBarArrowState.UpLeftNormal);
		_hArrowDownRightDisabledImage = resource.GetScrollBarHArrowImage(ScrollBarArrowState.DownRightDisabled);
		_hArrowDownRightNormalImage = resource.GetScrollBarHArrowImage(ScrollBarArrowState.DownRightNormal);
		_vArrowUpLeftDisabledImage = resource.GetScrollBarVArrowImage(ScrollBarArrowState.UpLeftDisabled);
		_vArrowUpLeftNormalImage = resource.GetScrollBarVArrowImage(ScrollBarArrowState.UpLeftNormal);
		_vArrowDownRightDisabledImage = resource.GetScrollBarVArrowImage(ScrollBarArrowState.DownRightDisabled);
		_vArrowDownRightNormalImage = resource.GetScrollBarVArrowImage(ScrollBarArrowState.DownRightNormal);

		// Hot, pressed and disabled scroll button, track and thumb images for StyleSet, separate
		// from the ScrollBarHot images above.
		_hScrollButtonHotImage = resource.GetScrollBarHButtonImage(ScrollBarButtonState.Hot);
		_hScrollButtonPressedImage = resource.GetScrollBarHButtonImage(ScrollBarButtonState.Pressed);
		_hScrollButtonDisabledImage = resource.GetScrollBarHButtonImage(ScrollBarButtonState.Disabled);

		_vScrollButtonHotImage = resource.GetScrollBarVButtonImage(ScrollBarButtonState.Hot);
		_vScrollButtonPressedImage = resource.GetScrollBarVButtonImage(ScrollBarButtonState.Pressed);
		_vScrollButtonDisabledImage = resource.GetScrollBarVButtonImage(ScrollBarButtonState.Disabled);

		_hScrollTrackPressedImage = resource.GetScrollBarHTrackImage(ScrollBarTrackState.Pressed);
		_hScrollTrackNormalImage = resource.GetScrollBarHTrackImage(ScrollBarTrackState.Normal);
		_vScrollTrackPressedImage = resource.GetScrollBarVTrackImage(ScrollBarTrackState.Pressed);
		_vScrollTrackNormalImage = resource.GetScrollBarVTrackImage(ScrollBarTrackState.Normal);

		_hScrollThumbHotImage = resource.GetScrollBarHThumbImage(ScrollBarThumbState.Hot);
		_hScrollThumbPressedImage = resource.GetScrollBarHThumbImage(ScrollBarThumbState.Pressed);
		_hScrollThumbDisabledImage = resource.GetScrollBarHThumbImage(ScrollBarThumbState.Disabled);

		_vScrollThumbHotImage = resource.GetScrollBarVThumbImage(ScrollBarThumbState.Hot);
		_vScrollThumbPressedImage = resource.GetScrollBarVThumbImage(ScrollBarThumbState.Pressed);
		_vScrollThumbDisabledImage = resource.GetScrollBarVThumbImage(ScrollBarThumbState.Disabled);

		// calendar
		_dayFocusedImage = resource.GetDayCellImage(DayCellState.Focused);
		// Day cell images for the focused, hot, hot-selected, selected and today states.
		_dayHotImage = resource.GetDayCellImage(DayCellState.Hot);
		_dayHotSelectedImage = resource.GetDayCellImage(DayCellState.HotSelected);
		_daySelectedImage = resource.GetDayCellImage(DayCellState.Selected);
		_dayTodayImage = resource.GetDayCellImage(DayCellState.Today);
		_calendarHeaderImage = resource.GetCalendarHeaderImage();

		// The month and year buttons share one state enum, with a normal and a hot image per
		// direction.
		_prevMonthNormalImage = resource.GetMonthButtonImage(MonthYearButtonState.Prev);
		_prevMonthHotImage = resource.GetMonthButtonImage(MonthYearButtonState.PrevHot);
		_nextMonthNormalImage = resource.GetMonthButtonImage(MonthYearButtonState.Next);
		_nextMonthHotImage = resource.GetMonthButtonImage(MonthYearButtonState.NextHot);
		_prevYearNormalImage = resource.GetYearButtonImage(MonthYearButtonState.Prev);
		_prevYearHotImage = resource.GetYearButtonImage(MonthYearButtonState.PrevHot);
		_nextYearNormalImage = resource.GetYearButtonImage(MonthYearButtonState.Next);
		_nextYearHotImage = resource.GetYearButtonImage(MonthYearButtonState.NextHot);

		// track bar
		_sliderPrevNormalImage = resource.GetSliderButtonImage(SliderButtonState.PrevNormal);
		// Slider buttons have four states in each direction.
		_sliderPrevDisabledImage = resource.GetSliderButtonImage(SliderButtonState.PrevDisabled);
		_sliderPrevHotImage = resource.GetSliderButtonImage(SliderButtonState.PrevHot);
		_sliderPrevPressedImage = resource.GetSliderButtonImage(SliderButtonState.PrevPressed);
		_sliderNextNormalImage = resource.GetSliderButtonImage(SliderButtonState.NextNormal);
		_sliderNextDisabledImage = resource.GetSliderButtonImage(SliderButtonState.NextDisabled);
		_sliderNextHotImage = resource.GetSliderButtonImage(SliderButtonState.NextHot);
		_sliderNextPressedImage = resource.GetSliderButtonImage(SliderButtonState.NextPressed);

		_horizontalSliderImage = resource.GetSliderHTrackImage();
		_verticalSliderImage = resource.GetSliderVTrackImage();

		// Slider thumbs use only the BottomRight variants, in the normal, hot and pressed states.
		_horizThumbNormalImage = resource.GetSliderHThumbImage(SliderThumbState.BottomRightNormal);
		_horizThumbHotImage = resource.GetSliderHThumbImage(SliderThumbState.BottomRightHot);
		_horizThumbPressedImage = resource.GetSliderHThumbImage(SliderThumbState.BottomRightPressed);

		_vertThumbNormalImage = resource.GetSliderVThumbImage(SliderThumbState.BottomRightNormal);
		_vertThumbHotImage = resource.GetSliderVThumbImage(SliderThumbState.BottomRightHot);
		_vertThumbPressedImage = resource.GetSliderVThumbImage(SliderThumbState.BottomRightPressed);
	}
	#endregion CONSTRUCTOR

	#region PROPERTIES
	internal VisualStyle Style
	{
		get
		{
			return _enumName;
		}
	}
	/// <summary>
	/// True for every style except System and Windows7. StyleSet uses it to drop the calendar
	/// header margin and to force black grid text.
	/// </summary>
	internal bool HasNewLook
	{
		get
		{
			return _enumName != VisualStyle.System
				&& _enumName != VisualStyle.Windows7;
		}
	}
	/// <summary>
	/// True only for the three Office2010 styles.
	/// </summary>
	internal bool IsOffice2010
	{
		get
		{
			return _enumName == VisualStyle.Office2010Black
				|| _enumName == VisualStyle.Office2010Blue
				|| _enumName == VisualStyle.Office2010Silver;
		}
	}
	#endregion PROPERTIES

	#region INTERNAL FUNCTIONS

	#region ------------------------------------------------------------------------------------------------------ PUBLIC
	/// <summary>
	/// Indexes by the state's numeric value; slot 0 is never filled, so a state value of 0 returns
	/// null.
	/// </summary>
	internal Image GetCheckBoxImage(CheckBoxState state)
	{
		return _checkBoxImages[(int)state];
	}

	internal Image GetRadioButtonImage(RadioButtonState state)
	{
		return _radioButtonImages[(int)state];
	}

	/// <summary>
	/// Returns the menu popup background image.
	/// </summary>
	internal Image PlainImage
	{
		get
		{
			return _menuPopupBackgroundImage;
		}
	}
	/// <summary>
	/// Returns the combo box popup background image.
	/// </summary>
	internal Image HeaderImage
	{
		get
		{
			return _comboPopupBackgroundImage;
		}
	}
	/// <summary>
	/// Returns the split button LightHot image.
	/// </summary>
	internal Image SplitButtonLightHotImage
	{
		get
		{
			return _splitButtonLightHotImage;
		}
	}
	#endregion

	#region ------------------------------------------------------------------------------------------------------ INTERNAL

	// scroll bar images

	internal Image ScrollButtonNormalImage
	{
		// Scroll* properties return horizontal images and ScrollTrack* properties return vertical
		// ones, each in the Normal or ScrollBarHot state or as the gripper.
		get
		{
			return _hScrollButtonNormalImage;
		}
	}
	internal Image ScrollButtonHotImage
	{
		get
		{
			return _hScrollButtonBarHotImage;
		}
	}
	internal Image ScrollThumbNormalImage
	{
		get
		{
			return _hScrollThumbNormalImage;
		}
	}
	internal Image ScrollThumbHotImage
	{
		get
		{
			return _hScrollThumbBarHotImage;
		}
	}
	internal Image ScrollGripperImage
	{
		get
		{
			return _hScrollGripperImage;
		}
	}
	internal Image ScrollTrackButtonNormalImage
	{
		get
		{
			return _vScrollButtonNormalImage;
		}
	}
	internal Image ScrollTrackButtonHotImage
	{
		get
		{
			return _vScrollButtonBarHotImage;
		}
	}
	internal Image ScrollTrackThumbNormalImage
	{
		get
		{
			return _vScrollThumbNormalImage;
		}
	}
	internal Image ScrollTrackThumbHotImage
	{
		get
		{
			return _vScrollThumbBarHotImage;
		}
	}
	internal Image ScrollTrackGripperImage
	{
		get
		{
			return _vScrollGripperImage;
		}
	}
	internal Image ScrollCornerImage
	{
		get
		{
			// Returns the combo box item selection image, which comes from the same call as the
			// option highlight image.
			return _comboItemSelectionImage;
		}
	}

	// ---------- ComboBox

	internal Image ComboDropDownNormalImage
	{
		get
		{
			return _comboDropDownNormalImage;
		}
	}
	internal Image ComboDropDownDisabledImage
	{
		get
		{
			return _comboDropDownDisabledImage;
		}
	}
	internal Image ComboDropDownEditorHotImage
	{
		get
		{
			return _comboDropDownEditorHotImage;
		}
	}
	internal Image ComboDropDownHotImage
	{
		get
		{
			return _comboDropDownHotImage;
		}
	}
	internal Image ComboDropDownPressedImage
	{
		get
		{
			return _comboDropDownPressedImage;
		}
	}

	// --- Text areas

	internal Image TextAreaNormalImage
	{
		get
		{
			// TextArea* properties return the combo box text area images, and TextAreaBorder*
			// properties return the text box ones.
			return _comboTextAreaNormalImage;
		}
	}
	internal Image TextAreaDisabledImage
	{
		get
		{
			return _comboTextAreaDisabledImage;
		}
	}
	internal Image TextAreaActiveImage
	{
		get
		{
			return _comboTextAreaActiveImage;
		}
	}
	internal Image TextAreaBorderNormalImage
	{
		get
		{
			return _textAreaNormalImage;
		}
	}
	internal Image TextAreaBorderDisabledImage
	{
		get
		{
			return _textAreaDisabledImage;
		}
	}
	internal Image TextAreaBorderActiveImage
	{
		get
		{
			return _textAreaActiveImage;
		}
	}

	// -- UpDown

	internal Image SpinUpHotImage
	{
		get
		{
			// The Spin* properties return the button images for hot, hot-while-editing and pressed
			// states in each direction.
			return _spinUpHotImage;
		}
	}
	internal Image SpinUpEditorHotImage
	{
		get
		{
			return _spinUpEditorHotImage;
		}
	}
	internal Image SpinUpPressedImage
	{
		get
		{
			return _spinUpPressedImage;
		}
	}
	internal Image SpinDownHotImage
	{
		get
		{
			return _spinDownHotImage;
		}
	}
	internal Image SpinDownEditorHotImage
	{
		get
		{
			return _spinDownEditorHotImage;
		}
	}
	internal Image SpinDownPressedImage
	{
		get
		{
			return _spinDownPressedImage;
		}
	}

	// --- GroupBox

	internal Image GroupPlusImage
	{
		get
		{
			// Plus and minus glyphs from the group collapsed state.
			return _groupPlusImage;
		}
	}
	internal Image GroupMinusImage
	{
		get
		{
			return _groupMinusImage;
		}
	}

	internal Image CollapseBackImage
	{
		get
		{
			// Returns the slider's horizontal tick image; ExpandBackImage returns the vertical
			// one.
			return _sliderHTickImage;
		}
	}
	internal Image ExpandBackImage
	{
		get
		{
			return _sliderVTickImage;
		}
	}

	#endregion ---------------------------------------------------------------------------------------------------

	#endregion INTERNAL FUNCTIONS

	#region PRIVATE FUNCTIONS
	/// <summary>
	/// Initializes predefined brushes
	/// </summary>
	private void InitBrushes()
	{
		// The table is sized by the number of InputThemeBrush names, and each slot is null until
		// its branch sets it. The switch on _enumName gives each named style its own fixed
		// colours, with a default branch built from system colours.
		string[] inputThemeBrushNames = Enum.GetNames(typeof(InputThemeBrush));
		_brushes = new Brush[inputThemeBrushNames.Length];

		switch (_enumName)
		{
			case VisualStyle.Office2007Black:
				// DefaultInner is set first in every named branch because later lines copy it with
				// GetBrush: ComboBoxOption always does, and DefaultOuter does in most branches.
				// Copying puts the same brush object into two slots.
				SetBrush(InputThemeBrush.DefaultInner, new SolidBrush(Color.FromArgb(70, 70, 70)));
				// In Office2007Black, and in Office2010Black below, DefaultOuter has its own brush
				// instead of sharing DefaultInner's.
				SetBrush(InputThemeBrush.DefaultOuter, Brushes.White);

				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(167, 167, 167)));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(235, 235, 235)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(235, 235, 235)));
				// The four-argument FromArgb takes alpha first, so 255 makes the panel fill fully
				// opaque.
				SetBrush(InputThemeBrush.InputPanel, new SolidBrush(Color.FromArgb(255, 70, 70, 70)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(197, 197, 197)));
				SetBrush(InputThemeBrush.TextArea, new SolidBrush(Color.FromArgb(232, 232, 232)));
				SetBrush(InputThemeBrush.TextAreaDisabled, new SolidBrush(Color.FromArgb(239, 239, 239)));
				// TextAreaHot is the shared system Brushes.White in every branch.
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;
			case VisualStyle.Office2007Blue:
				SetBrush(InputThemeBrush.DefaultInner, new SolidBrush(Color.FromArgb(21, 66, 139)));
				SetBrush(InputThemeBrush.DefaultOuter, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(167, 167, 167)));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(221, 231, 238)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(221, 231, 238)));
				SetBrush(InputThemeBrush.InputPanel, new SolidBrush(Color.FromArgb(255, 164, 195, 235)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(119, 147, 185)));
				SetBrush(InputThemeBrush.TextArea, new SolidBrush(Color.FromArgb(234, 242, 251)));
				SetBrush(InputThemeBrush.TextAreaDisabled, new SolidBrush(Color.FromArgb(239, 239, 239)));
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;
			case VisualStyle.Office2007Silver:
				SetBrush(InputThemeBrush.DefaultInner, new SolidBrush(Color.FromArgb(76, 83, 92)));
				SetBrush(InputThemeBrush.DefaultOuter, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(167, 167, 167)));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(235, 235, 235)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(235, 235, 235)));
				SetBrush(InputThemeBrush.InputPanel, new SolidBrush(Color.FromArgb(255, 170, 174, 181)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(235, 235, 235)));
				SetBrush(InputThemeBrush.TextArea, new SolidBrush(Color.FromArgb(232, 234, 236)));
				// Office2007Silver is the only named branch whose disabled text area also uses
				// Brushes.White.
				SetBrush(InputThemeBrush.TextAreaDisabled, Brushes.White);
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;
			case VisualStyle.Office2010Black:
				SetBrush(InputThemeBrush.DefaultInner, new SolidBrush(Color.FromArgb(30, 30, 30)));
				SetBrush(InputThemeBrush.DefaultOuter, new SolidBrush(Color.FromArgb(226, 226, 226)));

				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(94, 94, 94)));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(180, 180, 180)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(180, 180, 180)));
				SetBrush(InputThemeBrush.InputPanel, new SolidBrush(Color.FromArgb(255, 139, 139, 139)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(82, 82, 82)));
				SetBrush(InputThemeBrush.TextArea, new SolidBrush(Color.FromArgb(204, 204, 204)));
				SetBrush(InputThemeBrush.TextAreaDisabled, new SolidBrush(Color.FromArgb(176, 176, 176)));
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;
			case VisualStyle.Office2010Blue:
				SetBrush(InputThemeBrush.DefaultInner, new SolidBrush(Color.FromArgb(30, 57, 91)));
				SetBrush(InputThemeBrush.DefaultOuter, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(135, 146, 159)));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(240, 245, 250)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(240, 245, 250)));
				SetBrush(InputThemeBrush.InputPanel, new SolidBrush(Color.FromArgb(255, 207, 221, 238)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(145, 166, 194)));
				SetBrush(InputThemeBrush.TextArea, new SolidBrush(Color.FromArgb(237, 245, 253)));
				SetBrush(InputThemeBrush.TextAreaDisabled, new SolidBrush(Color.FromArgb(237, 245, 253)));
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;
			case VisualStyle.Office2010Silver:
				SetBrush(InputThemeBrush.DefaultInner, new SolidBrush(Color.FromArgb(59, 59, 59)));
				SetBrush(InputThemeBrush.DefaultOuter, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(152, 152, 152)));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(206, 211, 216)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(206, 211, 216)));
				SetBrush(InputThemeBrush.InputPanel, new SolidBrush(Color.FromArgb(255, 233, 237, 241)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(191, 195, 199)));
				SetBrush(InputThemeBrush.TextArea, new SolidBrush(Color.FromArgb(254, 254, 254)));
				SetBrush(InputThemeBrush.TextAreaDisabled, new SolidBrush(Color.FromArgb(250, 250, 250)));
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;
			case VisualStyle.Windows7:
				SetBrush(InputThemeBrush.DefaultInner, new SolidBrush(Color.FromArgb(30, 57, 91)));
				SetBrush(InputThemeBrush.DefaultOuter, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultInner));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(141, 141, 141)));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(225, 232, 237)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(225, 232, 237)));
				SetBrush(InputThemeBrush.InputPanel, new SolidBrush(Color.FromArgb(255, 197, 207, 223)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(138, 156, 184)));
				SetBrush(InputThemeBrush.TextArea, new SolidBrush(Color.FromArgb(243, 247, 252)));
				SetBrush(InputThemeBrush.TextAreaDisabled, new SolidBrush(Color.FromArgb(250, 250, 250)));
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;

			// Handles System and any VisualStyle without its own case.
			default:
				// ControlText is copied through ToArgb and FromArgb, which gives a plain ARGB
				// colour captured when the theme is built rather than a system colour.
				SetBrush(InputThemeBrush.DefaultOuter, new SolidBrush(Color.FromArgb(SystemColors.ControlText.ToArgb())));
				// The combo box option text shares the DefaultOuter brush object.
				SetBrush(InputThemeBrush.ComboBoxOption, GetBrush(InputThemeBrush.DefaultOuter));

				SetBrush(InputThemeBrush.Disabled, new SolidBrush(Color.FromArgb(SystemColors.GrayText.ToArgb())));
				SetBrush(InputThemeBrush.GroupHeader, new SolidBrush(Color.FromArgb(215, 227, 240)));
				SetBrush(InputThemeBrush.MenuGroupHeader, new SolidBrush(Color.FromArgb(238, 240, 246)));
				SetBrush(InputThemeBrush.InputSeparator, new SolidBrush(Color.FromArgb(160, 160, 180)));

				int bgColor = SystemColors.Window.ToArgb();
				// Opaque white packs to 0xFFFFFFFF, which is -1 as a signed int.
				if (bgColor == -1) // white window background
				{
					// With a white window, inner text shares the ControlText-based outer brush and
					// the panel gets a fixed opaque fill.
					SetBrush(InputThemeBrush.DefaultInner, GetBrush(InputThemeBrush.DefaultOuter));
					SetBrush(InputThemeBrush.InputPanel,
							 new SolidBrush(Color.FromArgb(255, 240, 240, 240)));
				}
				else
				{
					// With any other window colour, that colour becomes BackgroundColor and the
					// panel fill, and inner text is drawn in black.
					BackgroundColor = Color.FromArgb(bgColor);
					SetBrush(InputThemeBrush.InputPanel,
							 new SolidBrush(BackgroundColor));
					SetBrush(InputThemeBrush.DefaultInner, Brushes.Black);
				}

				// All three text area brushes are white in the default branch, whatever the window
				// colour is.
				SetBrush(InputThemeBrush.TextArea, Brushes.White);
				SetBrush(InputThemeBrush.TextAreaDisabled, Brushes.White);
				SetBrush(InputThemeBrush.TextAreaHot, Brushes.White);
				break;
		}
	}
	/// <summary>
	/// Returns predefined brush
	/// </summary>
	/// <param name="name">The name of brush</param>
	/// <returns></returns>
	internal Brush GetBrush(InputThemeBrush name)
	{
		// Returns the slot for the cast enum value; it is null for any brush the current branch
		// did not set.
		return _brushes[(int)name];
	}

	/// <summary>
	/// Sets predefined brush
	/// </summary>
	/// <param name="name">The name of brush</param>
	/// <param name="value">The value of brush</param>
	private void SetBrush(InputThemeBrush name, Brush value)
	{
		// Overwrites the slot; the previous brush, if any, is not disposed.
		_brushes[(int)name] = value;
	}
	#endregion PRIVATE FUNCTIONS


	/// <summary>
	/// Overrides the base Theme's component type with a fixed string.
	/// </summary>
	protected override string ComponentType
	{
		get
		{
			return "BrataRel";
		}
	}
}

#endregion CLASS
